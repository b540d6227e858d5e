/*
 * Starts a store purchase for the given product id, and in the callback handed to BuyProductID
 * grants gold box number indexBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOpenBoxGoldIap : MonoBehaviour
{
    public int indexBox;
    public void buyGoldBox(string idIAP)
    {
        IapControl.Instance.BuyProductID(idIAP, () =>
        {
            GameManager.Instance.BuyGoldBoxIAP(indexBox);
        });
    }
}
