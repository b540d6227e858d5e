/*
 * One shop row: the item type, currency, plot or level index, price and value. Rows sort by price,
 * so the cheapest comes first.
 */
using System;

[Serializable]
public class StructItemList : IComparable<StructItemList>
{
    public int idItem;
    public BaseItem.State state;
    public int index;
    public double price;
    public double value;

    public int CompareTo(StructItemList other)
    {
        return price.CompareTo(other.price);
    }
}
