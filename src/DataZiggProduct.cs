/*
 * The saved progress of one product, kept in baseProducts' order: index 0 means still locked.
 */
using System;

[Serializable]
public class DataZiggProduct
{
    public string idProduct;
    public int index;
}
