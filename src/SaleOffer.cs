/*
 * A timed offer shown by GameManager.CallSale: Init shows it, CountDownTimeSale shows each second
 * what is left of the two hours from dataConfig.timeShowSale and, at zero, hides it and asks for a
 * new offer. Buy goes through IapControl with the offer's store id; what it grants is in Grant,
 * and Close hides the offer and brings back the main view.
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

    /// <summary>
    /// Every showing starts another of these, so each tick reads the time left from the clock
    /// rather than subtracting a second from the shared timeSale.
    /// </summary>
    public IEnumerator CountDownTimeSale()
    {
        GameManager gm = GameManager.Instance;
        DateTime end = gm.ReadTimestamp(gm.dataConfig.timeShowSale).AddHours(2);
        gm.timeSale = end.Subtract(UnbiasedTime.Instance.Now());
        while (gm.timeSale.TotalSeconds > 0 && gameObject.activeInHierarchy)
        {
            txtTime.text = gm.timeSale.Hours.ToString("00") + ":" + gm.timeSale.Minutes.ToString("00") + ":" + gm.timeSale.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
            gm.timeSale = end.Subtract(UnbiasedTime.Instance.Now());
        }
        if (gameObject.activeInHierarchy)
        {
            Close();
            gm.GetNewSale();
        }
    }

    public void Buy()
    {
        IapControl.Instance.BuyProductID(idIAP, Grant);
    }

    protected virtual void Grant()
    {
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameManager.Instance.ChangeActiveAnimationProduct(true);
        if (!GameManager.Instance.uIControl.obj.activeSelf)
        {
            GameManager.Instance.uIControl.obj.SetActive(true);
        }
    }
}
