/*
 * One decoration's definition, set in the scene: its id, slot index, name, gem price and whether
 * it starts unlocked (1) or locked (0).
 */
using System;

[Serializable]
public class BaseDecoration
{
    public string id;
    public int index;
    public string nameDecoration;
    public double priceDecoration;
    public int unlockDecoration;
}
