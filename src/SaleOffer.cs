/*
 * A timed offer shown by GameManager.CallSale: Init shows it, CountDownTimeSale counts down the two
 * hours from dataConfig.timeShowSale each second and, at zero, hides it and asks for a new offer.
 * Buy goes through IapControl with the offer's store id; what it grants is in Grant.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SaleOffer : MonoBehaviour
{
    public string idIAP;
    public Text txtTime;

    public virtual void Init()
    {
        gameObject.SetActive(true);
    }

    public IEnumerator CountDownTimeSale()
    {
        GameManager gm = GameManager.Instance;
        gm.timeSale = gm.ReadTimestamp(gm.dataConfig.timeShowSale).AddHours(2).Subtract(UnbiasedTime.Instance.Now());
        while (gm.timeSale.TotalSeconds > 0 && gameObject.activeInHierarchy)
        {
            txtTime.text = gm.timeSale.Hours.ToString("00") + ":" + gm.timeSale.Minutes.ToString("00") + ":" + gm.timeSale.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
            gm.timeSale = gm.timeSale.Subtract(gm.oneSeconds);
        }
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            gm.GetNewSale();
        }
    }

    public void Buy()
    {
        IapControl.Instance.BuyProductID(idIAP, Grant);
    }

    protected virtual void Grant()
    {
        gameObject.SetActive(false);
    }
}
