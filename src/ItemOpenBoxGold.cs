/*
 * Shows the gold-box button as free with the remaining count while CountGoldBox is above zero, and
 * otherwise at its fixed price, moving the price text to suit each label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOpenBoxGold : MonoBehaviour
{
    public Image btImg;
    public Text txtPrice;
    public Text txtFreeCount;
    public GameObject objTien;
    public GameObject freeObj;
    double price =150;
    public void Init()
    {
        if (GameManager.Instance.CountGoldBox > 0)
        {
            txtPrice.text = "Free";
            txtPrice.gameObject.transform.localPosition = new Vector3(24, 1.4f, 0);
            txtFreeCount.text = GameManager.Instance.CountGoldBox.ToString();
            if (objTien.activeSelf == true)
            {
                objTien.SetActive(false);
            }
            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
        }
        else
        {
            // The paid branch does not set btImg, so the button keeps whatever sprite the previous
            // call gave it.
            txtPrice.text = GameManager.Instance.GetTextUnit(price);
            txtPrice.gameObject.transform.localPosition = new Vector3(64, 1.4f, 0);
            txtFreeCount.text = "3";
            if(objTien.activeSelf==false)
            {
                objTien.SetActive(true);
            }
        }
    }
}
