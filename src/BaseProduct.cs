/*
 * One product (crop) that a ground can grow, set in the scene: its id, rarity (qualityItem 0 to 4:
 * common, uncommon, rare, legendary, vip), base profit and growing time, and its ground picture.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseProduct
{
    public string idProduct;
    public string nameProduct;
    public int qualityItem;
    public double baseProfit;
    public float coolDown;
    public Sprite defaultGroundSpr;
}
