/*
 * The player's saved progress outside the grounds, kept under the PlayerPrefs key "dataconfig":
 * currencies, level and exp, tutorial step, timers of the boosts, daily calendar, missions, boxes,
 * offers, purchases, decorations and the unlock state of every product.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The field initialisers give a new save its starting values, so a player with no saved data
/// begins at level 1 with three empty mission slots.
/// </summary>
[Serializable]
public class DataConfig
{
    public double seed;
    public double gem;
    public double gemEran;
    public double gemPurchase;
    public double gemSpend;
    public double exp;
    /// <summary>
    /// Starts at 1, not 0, for a new player.
    /// </summary>
    public int level = 1;
    public int indexTur;
    public int indexOpenLastGround;
    public int countFreeBox;
    public int countGoldBox;
    public int countOpenBox;
    public int countReset;
    public int countMission;
    public int countStartTime;
    public int countClickSale;
    public int countIap;
    public int plant_unlock;
    public int indexDailyBonus;
    public int indexSale;
    public double timeOffline;
    public double timeOnline;
    public double profitEarn;
    public double scaleCloud;
    public double scaleLoa;
    public double scaleSun;
    /// <summary>
    /// ProductControl.GetProfit multiplies every ground's profit by this, so the default 1 leaves
    /// profit unchanged and 2 doubles it.
    /// </summary>
    public double scaleProfitGem = 1;
    public bool x2Seed;
    public bool x5Offline;
    public bool SunRain100;
    public bool loa100;
    public bool buyAllCommon;
    public bool buyAllUncommon;
    public bool buyAllvip;
    public bool buyGolden;
    public bool buyFullAds;
    public bool buyMonthPack;
    public string idProfitsSale = string.Empty;
    public string firstTime = string.Empty;
    public string timeClound = string.Empty;
    public string timeLoa = string.Empty;
    public string timeRainBow = string.Empty;
    public string timeThungRac = string.Empty;
    public string timeDailybonus = string.Empty;
    public string timeHarvest = string.Empty;
    public string timeShowSale = string.Empty;
    /// <summary>
    /// Each new slot starts cooling down (baseMission 100) with timeReset "0", so it can take a
    /// mission at once.
    /// </summary>
    public List<DataMission> listMission = new List<DataMission> { new DataMission(), new DataMission(), new DataMission() };
    public List<ListDecoration> listDecoration = new List<ListDecoration>();
    /// <summary>
    /// Read in baseProducts' order: ChoseProductControl.Open reads entry i for every product i, so
    /// the list needs at least as many entries as baseProducts.
    /// </summary>
    public List<DataZiggProduct> dataZiggProducts = new List<DataZiggProduct>();
}
