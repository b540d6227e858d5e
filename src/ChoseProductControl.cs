/*
 * The product chooser: opened for a ground, it lists the unlocked products (dataZiggProducts index
 * above 0, or the first common product on a new farm) in its items; the chosen one is planted.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChoseProductControl : MonoBehaviour
{
    public ItemChoseProduct[] itemChoseProducts;
    ProductControl ground;

    public void Open(ProductControl ground)
    {
        GameManager gm = GameManager.Instance;
        this.ground = ground;
        List<BaseProduct> products = new List<BaseProduct>();
        for (int i = 0; i < gm.baseProducts.Length; i++)
        {
            if (gm.dataConfig.dataZiggProducts[i].index > 0 || i == 0)
            {
                products.Add(gm.baseProducts[i]);
            }
        }
        for (int i = 0; i < itemChoseProducts.Length; i++)
        {
            itemChoseProducts[i].gameObject.SetActive(i < products.Count);
            if (i < products.Count)
            {
                itemChoseProducts[i].Init(products[i], this);
            }
        }
        gameObject.SetActive(true);
    }

    public void Chose(BaseProduct product)
    {
        gameObject.SetActive(false);
        ground.Unlock(product);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
