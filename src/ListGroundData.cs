/*
 * The saved state of the farm, kept under the PlayerPrefs key "data": gold, the seven grounds, the
 * gold and seed shop rows, the all-profit scales and the time of the last save.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListGroundData
{
    public double profit;
    public double profitTotal;
    public double powerSeedBonus = 2;
    public float scaleAllProfit = 1;
    public float cutAllTime;
    public int maxIndexScaleAllProfit;
    public int maxIndexScaleAllProfitSeed;
    public int countAds;
    public int timeOpen;
    public double timeOnline;
    public double timeOffline;
    public string lastTime = string.Empty;
    public List<GroundData> data = new List<GroundData> { new GroundData(), new GroundData(), new GroundData(), new GroundData(), new GroundData(), new GroundData(), new GroundData() };
    public List<StructItemList> structItemList = new List<StructItemList>();
    public List<StructItemList> itemSeedList = new List<StructItemList>();
}
