/*
 * One shop item's definition, set in the scene: its currency, type id, start price and value
 * tables, and the base price, growth and levels of the computed rows.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseItem
{
    public enum State
    {
        gold,
        seed,
        gem,
        iap
    }
    public string name;
    public int idTypeItem;
    public string txtItem;
    public Sprite sprAva;
    public Sprite sprAvax;
    public Sprite sprAvax3;
    public double basePrice;
    public double scaleValue;
    public double[] level;
    public double[] startlevelPrice;
    public double[] startlevelValueItem;
}
