/*
 * The offline-earnings popup: Init shows what the grounds earned while away; Collect pays it and
 * closes; EndAds, after a rewarded ad, adds the doubled part and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetOffline : MonoBehaviour
{
    public Text txtProfit;
    double amount;

    public void Init(double amount)
    {
        this.amount = amount;
        txtProfit.text = GameManager.Instance.GetTextUnit(amount);
        gameObject.SetActive(true);
    }

    public void Collect()
    {
        Close(amount);
    }

    public void EndAds(double extra)
    {
        Close(amount + extra);
    }

    void Close(double pay)
    {
        GameManager gm = GameManager.Instance;
        gameObject.SetActive(false);
        gm.uIControl.gameplayObj.SetActive(true);
        gm.uIControl.obj.SetActive(true);
        gm.Profit += pay;
        gm.CloseGetOffLine();
    }
}
