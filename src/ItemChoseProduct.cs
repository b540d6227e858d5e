/*
 * One product in the chooser: its picture and name; ClickMe plants it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemChoseProduct : MonoBehaviour
{
    public Image avaImg;
    public Text txtName;
    BaseProduct product;
    ChoseProductControl control;

    public void Init(BaseProduct product, ChoseProductControl control)
    {
        this.product = product;
        this.control = control;
        avaImg.sprite = product.defaultGroundSpr;
        txtName.text = product.nameProduct;
    }

    public void ClickMe()
    {
        control.Chose(product);
    }
}
