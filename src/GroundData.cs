/*
 * The saved state of one ground: the product it grows, its level, whether it is automated, and
 * the profit scale and upgrade sale bought for it.
 */
using System;

[Serializable]
public class GroundData
{
    public string idProduct = string.Empty;
    public int levelProduct;
    public bool isAuto;
    public double ScaleProfit = 1;
    public double saleUpgrade;
}
