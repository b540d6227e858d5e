/*
 * Shows the open-box button either as free, with the remaining free count, or at a price that
 * triples with each box opened. The button is greyed when the player's Profit cannot cover that
 * price. Init must be called again whenever CountFreeBox, countOpenBox or Profit changes, because
 * nothing here refreshes on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOpenBox : MonoBehaviour
{
    public Image btImg;
    public Text txtPrice;
    public Text txtFreeCount;
    public GameObject objTien;
    public GameObject freeObj;

    /// <summary>
    /// Last computed paid price, kept as a double because it starts at 10^19 and grows from there.
    /// </summary>
    double price;
    public void Init()
    {
        if (GameManager.Instance.CountFreeBox > 0)
        {
            txtPrice.text = "Free";
            txtFreeCount.text = GameManager.Instance.CountFreeBox.ToString();
            if (freeObj.activeSelf == false)
            {
                freeObj.SetActive(true);
            }
            if (objTien.activeSelf == true)
            {
                objTien.SetActive(false);
            }
            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
        }
        else
        {
            // Price is 10^19 × 3^countOpenBox; after 2 opened boxes, for example, it is 9 × 10^19.
            price = System.Math.Pow(10, 19) * System.Math.Pow(3, GameManager.Instance.dataConfig.countOpenBox);
            txtPrice.text = GameManager.Instance.GetTextUnit(price);
            if (price <= GameManager.Instance.Profit)
            {
                btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
            }
            else
            {
                btImg.sprite = GameManager.Instance.uIControl.btShopSpr[1];
            }
            if (freeObj.activeSelf == true)
            {
                freeObj.SetActive(false);
            }
            if (objTien.activeSelf == false)
            {
                objTien.SetActive(true);
            }
        }
    }
}
