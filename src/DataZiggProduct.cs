/*
 * The saved progress of one product, kept in baseProducts' order: index 0 means still locked.
 */
using System;

[Serializable]
public class DataZiggProduct
{
    public string idProduct;
    public int index;
    public int[] gold = new int[0];
    public int[] blue = new int[0];
    public int[] blue1 = new int[0];
}
