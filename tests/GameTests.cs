/*
 * Xunit tests that run the real game scene and check gold, gems, seeds, the tutorial, missions,
 * shops and boosts. Each test class points PlayerPrefs at its own temporary save file and resets
 * the static purchase and reset flags before any test starts. A test builds the scene with
 * GameScene.Build and starts it with Engine.Begin, then calls game methods directly or through
 * taps and button clicks. Engine.Quit saves, so a later start loads that save. Engine.Wait lets
 * the given number of seconds pass for timers and countdowns, and Engine.Errors collects whatever
 * errors the game raised.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game's jobs through the scene that GameScene builds, as the host does.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Xunit creates a new instance for each test, so the Guid gives every test its own save file,
    /// which Dispose removes.
    /// </summary>
    readonly string save = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid() + ".json");

    public GameTests()
    {
        PlayerPrefs.FilePath = save;
        UnityPurchasing.Paid = false;
        GameManager.isReset = false;
        // A fixed seed makes the game's random picks, such as missions and offers, repeat from run
        // to run.
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        // File.Delete does not throw when the file is missing, so a test that never saved still
        // tears down cleanly.
        File.Delete(save);
    }

    static GameManager Start()
    {
        // Build returns the scene's GameManager. Engine.Begin must come after it so that start-up,
        // including loading any save at PlayerPrefs.FilePath, runs on the built objects.
        var gm = GameScene.Build();
        Engine.Begin();
        return gm;
    }

    static GameObject Find(string name)
    {
        // First throws if no object has that name.
        return Engine.Objects.First(g => g.name == name);
    }

    /// <summary>A farm past the tutorial, started again from its save.</summary>
    static GameManager Veteran()
    {
        var gm = Planted();
        // The tutorial index is set before Quit so that the save written by Quit carries it into
        // the restarted farm.
        gm.dataConfig.indexTur = 11;
        Engine.Quit();
        return Start();
    }

    static GameManager Planted()
    {
        var gm = Start();
        // Two tutorial taps leave the tutorial at step 1 with a product planted on plot 0, which
        // the tests below rely on.
        gm.uIControl.buttonTur.Click();
        gm.uIControl.buttonTur.Click();
        return gm;
    }

    [Fact]
    public void FreshStartBuildsTablesAndQuitSavesWhatTheNextStartLoads()
    {
        var gm = Planted();
        Assert.Empty(Engine.Errors);
        Assert.NotEmpty(gm.listGroundData.structItemList);
        Assert.NotEmpty(gm.listGroundData.itemSeedList);
        // Checks that the shop rows are already sorted by ascending price.
        Assert.Equal(gm.listGroundData.structItemList.OrderBy(r => r.price).Select(r => r.price), gm.listGroundData.structItemList.Select(r => r.price));
        gm.Profit = 1234;
        gm.Gem = 7;
        Engine.Quit();

        var again = Start();
        Assert.Equal(gm.Profit, again.Profit);
        Assert.Equal(7, again.Gem);
        Assert.Equal(gm.listGroundData.structItemList.Count, again.listGroundData.structItemList.Count);
        // The restarted plot 0 shows the product id that the first run's ground data held, so the
        // ground data survives the save.
        Assert.Equal(gm.listGroundData.data[0].idProduct, again.productControl[0].baseProduct.idProduct);
    }

    [Fact]
    public void AutomatedGroundEarnsOfflineFromTheSavedTimeAndAnAdDoublesIt()
    {
        var gm = Planted();
        gm.listGroundData.data[0].isAuto = true;
        gm.dataConfig.indexTur = 11;
        Engine.Quit();
        // Edits the save between runs: the stored lastTime is moved one hour back, so the next
        // start sees an hour spent offline.
        var json = PlayerPrefs.GetString("data");
        var data = JsonUtility.FromJson<ListGroundData>(json);
        data.lastTime = gm.WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(-1));
        PlayerPrefs.SetString("data", JsonUtility.ToJson(data));

        var again = Start();
        Assert.True(again.getOffline.gameObject.activeSelf);
        double before = again.Profit;
        again.ShowAdsx2Start();
        Assert.False(again.getOffline.gameObject.activeSelf);
        double coolDown = again.productControl[0].baseProduct.coolDown;
        // For example, a coolDown of 4 gives floor(3600 / 4) = 900 cycles in the hour. The test
        // only requires a positive share per cycle.
        double perCycle = again.productControl[0].SetDoubleAds() / Math.Floor(3600 / coolDown);
        Assert.True(perCycle > 0);
        // Doubling by ad adds twice SetDoubleAds. If SetDoubleAds returns 500, Profit rises by
        // 1000, compared to 6 decimal places.
        Assert.Equal(before + 2 * again.productControl[0].SetDoubleAds(), again.Profit, 6);
    }

    [Fact]
    public void TimestampsRoundTrip()
    {
        var gm = Start();
        var t = new DateTime(2026, 12, 23, 10, 11, 12, 345);
        // The round trip must keep milliseconds, not just seconds.
        Assert.Equal(t, gm.ReadTimestamp(gm.WriteTimestamp(t)));
    }

    [Fact]
    public void TutorialPlantsTheFirstCropAndATappedGroundPaysItsProfit()
    {
        var gm = Planted();
        Assert.Equal(1, gm.dataConfig.indexTur);
        Assert.NotNull(gm.productControl[0].baseProduct);
        double profit = gm.Profit;
        Program_Tap(gm.productControl[0]);
        // Waiting one second past the product's cooldown lets at least one harvest pay out after
        // the tap.
        Engine.Wait(gm.productControl[0].baseProduct.coolDown + 1);
        Assert.True(gm.Profit > profit);
        // Nothing has been spent since the start, so the gold held should equal the total ever
        // earned.
        Assert.Equal(gm.Profit, gm.ProfitTotal);
    }

    [Fact]
    public void TutorialStepTwoPaysAHundredOnceAndMovesOnToTheSecondPlot()
    {
        var gm = Planted();
        // Setting Profit in step 1 moves the tutorial to step 2. With plot 0 at level 5, setting
        // 50 gives 150 (a 100 bonus) and step 3. Setting 60 afterwards gives exactly 60, so the
        // bonus is paid once.
        gm.Profit = 10;
        Assert.Equal(2, gm.dataConfig.indexTur);
        gm.listGroundData.data[0].levelProduct = 5;
        gm.Profit = 50;
        Assert.Equal(150, gm.Profit);
        Assert.Equal(3, gm.dataConfig.indexTur);
        gm.Profit = 60;
        Assert.Equal(60, gm.Profit);
    }

    [Fact]
    public void TutorialPointerRewardsAddToTheGoldHeldAtTheTap()
    {
        var gm = Planted();
        gm.Profit = 10;
        gm.listGroundData.data[0].levelProduct = 5;
        gm.Profit = 50;
        gm.Profit = 150;
        gm.UpGradeButton();
        gm.Profit = 120;
        gm.uIControl.buttonTur.Click();
        Assert.Equal(4, gm.dataConfig.indexTur);
        // At step 3 a tap with 120 held gives 620: the 500 reward is added to the gold held, not
        // set.
        Assert.Equal(620, gm.Profit);

        gm.UpGradeButton();
        gm.Profit = 1000;
        gm.uIControl.buttonTur.Click();
        double price = gm.listGroundData.structItemList.First(r => r.idItem == gm.baseItemAuto.idTypeItem && r.index == 0).price;
        gm.uIControl.buttonTur.Click();
        Assert.Equal(6, gm.dataConfig.indexTur);
        Assert.True(gm.listGroundData.data[0].isAuto);
        // Worked trace: 1000 held becomes 2000 at the tap. The next tap buys plot 0's automation,
        // which costs the shop row's price, and adds 50000.
        Assert.Equal(2000 - price + 50000, gm.Profit, 6);

        gm.dataConfig.indexTur = 9;
        gm.Profit = gm.priceUnlock[4] + 1;
        gm.UpGradeButton();
        gm.Profit = 7;
        gm.uIControl.buttonTur.Click();
        Assert.Equal(10, gm.dataConfig.indexTur);
        // From step 9 with 7 gold held, the pointer tap adds 1560000000, giving 1560000007.
        Assert.Equal(1560000007, gm.Profit);
    }

    static void Program_Tap(Component c)
    {
        // Invokes the parameterless OnMouseDown on the component, as a click on its object would.
        Engine.FindMethod(c.GetType(), "OnMouseDown", 0).Invoke(c, null);
    }

    [Fact]
    public void UpgradeBuysOneOrTenLevelsAndNothingWithoutEnoughGold()
    {
        var gm = Planted();
        gm.UpGradeButton();
        Assert.Equal(GameManager.StateGame.upgrade, gm.stateGame);
        gm.Profit = 0;
        Program_Tap(gm.productControl[0]);
        // With no gold, a tap in upgrade mode leaves level 1 and the gold unchanged.
        Assert.Equal(1, gm.listGroundData.data[0].levelProduct);
        Assert.Equal(0, gm.Profit);

        gm.Profit = 1e6;
        Program_Tap(gm.productControl[0]);
        Assert.Equal(2, gm.listGroundData.data[0].levelProduct);
        gm.ChangeTypeUpgrade();
        Assert.Equal(GameManager.StateUpgrade.ten, gm.stateUpgrade);
        Program_Tap(gm.productControl[0]);
        // In ten mode one tap raises the level from 2 to 12 and spends part of the million.
        Assert.Equal(12, gm.listGroundData.data[0].levelProduct);
        Assert.True(gm.Profit < 1e6 && gm.Profit > 0);
    }

    [Fact]
    public void NextGroundUnlocksForItsPriceOnly()
    {
        var gm = Veteran();
        // One coin short: neither the next plot (1) nor the plot after it (2) opens the product
        // chooser.
        gm.Profit = gm.priceUnlock[1] - 1;
        gm.productControl[1].OnClickLock();
        Assert.False(gm.choseProductControl.gameObject.activeSelf);
        gm.productControl[2].OnClickLock();
        Assert.False(gm.choseProductControl.gameObject.activeSelf);

        gm.Profit = gm.priceUnlock[1] + 10;
        gm.productControl[1].OnClickLock();
        gm.choseProductControl.itemChoseProducts[0].ClickMe();
        Assert.NotNull(gm.productControl[1].baseProduct);
        Assert.Equal(2, gm.dataConfig.indexOpenLastGround);
        // Unlocking plot 1 raises indexOpenLastGround to 2 and adds an automation shop row for
        // index 1.
        Assert.Contains(gm.listGroundData.structItemList, r => r.idItem == gm.baseItemAuto.idTypeItem && r.index == 1);
    }

    [Fact]
    public void MissionProgressesIsClaimedForGemsAndExpThenCoolsDown()
    {
        var gm = Start();
        gm.uIControl.missionUI[0].Init(0);
        int id = gm.dataConfig.listMission[0].baseMission;
        // A baseMission of 100 marks a slot with no mission, so a fresh slot must hold a real one.
        Assert.NotEqual(100, id);
        var mission = gm.baseMission[id];
        for (int i = 0; i < mission.Count; i++)
        {
            // Each call adds 1 to the progress, so mission.Count calls exactly complete the
            // mission.
            gm.CheckMission(id, 1);
        }
        Assert.Equal(mission.Count, gm.dataConfig.listMission[0].currentValue);
        double gem = gm.Gem;
        gm.uIControl.missionUI[0].Claim();
        Assert.Equal(gem + mission.gem, gm.Gem);
        // Claiming empties the slot (100). After 8 hours and 2 seconds it holds a new mission with
        // progress back at 0.
        Assert.Equal(100, gm.dataConfig.listMission[0].baseMission);
        Engine.Wait(8 * 3600 + 2);
        Assert.NotEqual(100, gm.dataConfig.listMission[0].baseMission);
        Assert.Equal(0, gm.dataConfig.listMission[0].currentValue);
    }

    [Fact]
    public void AMissionSlotCountsDownOnceAndAHiddenSlotGetsItsMissionWhenShownAfterItsTime()
    {
        var gm = Start();
        var slot = gm.uIControl.missionUI[0];
        slot.Init(0);
        // Ress empties the slot. The second Init must not start a second countdown, since the slot
        // is still empty after 4 hours and 10 seconds.
        slot.Ress();
        slot.Init(0);
        Engine.Wait(4 * 3600 + 10);
        Assert.Equal(100, gm.dataConfig.listMission[0].baseMission);

        slot.gameObject.SetActive(false);
        // About 8 hours pass in total, part of them while the slot is hidden. Showing it again and
        // calling Init gives it a mission.
        Engine.Wait(4 * 3600);
        slot.gameObject.SetActive(true);
        slot.Init(0);
        Assert.NotEqual(100, gm.dataConfig.listMission[0].baseMission);
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndAPaidUnlockAllCommonUnlocksEveryCommon()
    {
        var gm = Start();
        // Without payment the purchase grants nothing, and common (quality 0) products stay
        // locked.
        gm.unlockAllCommon();
        Assert.False(gm.dataConfig.buyAllCommon);
        Assert.Contains(gm.listLock, p => p.qualityItem == 0);

        UnityPurchasing.Paid = true;
        // Start runs again without Quit, and the test reads the new manager through
        // GameManager.Instance.
        Start();
        var paid = GameManager.Instance;
        paid.unlockAllCommon();
        Assert.True(paid.dataConfig.buyAllCommon);
        Assert.False(paid.dataConfig.buyAllUncommon);
        Assert.DoesNotContain(paid.listLock, p => p.qualityItem == 0);
        // Each common product's entry gets index 1, uncommon ones stay locked, and the uncommon
        // flag stays false.
        Assert.All(paid.dataConfig.dataZiggProducts.Where(d => paid.GetBaseProduct(d.idProduct).qualityItem == 0), d => Assert.Equal(1, d.index));
        Assert.Contains(paid.listLock, p => p.qualityItem == 1);
    }

    [Fact]
    public void SocialRewardsPayOnce()
    {
        var gm = Start();
        gm.shareFB();
        gm.shareFB();
        gm.likeFB(gm.btnLikePar);
        gm.likeFB(gm.btnLikePar);
        // Two calls each still total 80 gems, so a repeated share or like pays nothing more.
        Assert.Equal(80, gm.Gem);
    }

    [Fact]
    public void DailyRewardIsClaimedOncePerDay()
    {
        var gm = Start();
        gm.ClampDaily();
        Assert.Equal(1, gm.dataConfig.indexDailyBonus);
        gm.ClampDaily();
        // A second claim on the same day leaves the daily index at 1.
        Assert.Equal(1, gm.dataConfig.indexDailyBonus);
        gm.ShowDailyBonus();
        string month = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(UnbiasedTime.Instance.Now().Month);
        // The header shows the invariant-culture month name followed by "!".
        Assert.Equal(month + "!", gm.uIControl.txtMonth.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnOfferIsShownAndReplacedWhenItsTimeRunsOut()
    {
        var gm = Veteran();
        Assert.NotEqual(string.Empty, gm.dataConfig.timeShowSale);
        string shown = gm.dataConfig.timeShowSale;
        Engine.Wait(2 * 3600 + 5);
        // After 2 hours and 5 seconds the offer's show time has changed, meaning a new offer
        // replaced the old one.
        Assert.NotEqual(shown, gm.dataConfig.timeShowSale);
    }
}

/// <summary>
/// Tests for shops, purchases, levelling, resets and boosts on a farm past the tutorial. Unlike
/// GameTests they do not seed Random.
/// </summary>
public class ShopAndBoostTests : IDisposable
{
    readonly string save = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid() + ".json");

    public ShopAndBoostTests()
    {
        PlayerPrefs.FilePath = save;
        UnityPurchasing.Paid = false;
        GameManager.isReset = false;
    }

    public void Dispose()
    {
        File.Delete(save);
    }

    static GameManager Farm()
    {
        var gm = GameScene.Build();
        Engine.Begin();
        gm.uIControl.buttonTur.Click();
        gm.uIControl.buttonTur.Click();
        // The tutorial is skipped in memory, with no save-and-restart as in Veteran.
        gm.dataConfig.indexTur = 11;
        return gm;
    }

    [Fact]
    public void GoldShopRowIsBoughtOnlyWhenProfitCoversItsPrice()
    {
        var gm = Farm();
        var row = gm.listGroundData.structItemList[0];
        var item = gm.itemShopNormal[0];
        item.Init(0, gm.baseItemAuto, BaseItem.State.gold);
        gm.Profit = row.price - 1;
        item.Buy();
        // One coin short: the gold and the row both stay.
        Assert.Equal(row.price - 1, gm.Profit);
        Assert.Contains(row, gm.listGroundData.structItemList);

        gm.Profit = row.price + 5;
        item.Buy();
        Assert.DoesNotContain(row, gm.listGroundData.structItemList);
        // With price + 5 held, the row is removed and 5 gold remains.
        Assert.Equal(5, gm.Profit, 6);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SeedAllProfitsIsBoughtPastTheEndOfTheOldLevelTable()
    {
        var gm = Farm();
        float scale = gm.ScaleAllProfit;
        for (int i = 0; i < 4; i++)
        {
            // Each pass buys the lowest-index row of the all-profits seed.
            gm.buyItemSeed(gm.listGroundData.itemSeedList.Where(r => r.idItem == gm.baseScaleAllProfitsSeed.idTypeItem).OrderBy(r => r.index).First());
        }
        // Four buys multiply ScaleAllProfit by 16, so each buy doubles it.
        Assert.Equal(scale * 16, gm.ScaleAllProfit);
        Assert.Equal(14, gm.listGroundData.maxIndexScaleAllProfitSeed);
        var seed = gm.baseScaleAllProfitsSeed;
        // The row at index 13 costs basePrice * scaleValue^14, with 14 being
        // maxIndexScaleAllProfitSeed.
        Assert.Equal(seed.basePrice * Math.Pow(seed.scaleValue, 14), gm.listGroundData.itemSeedList.Single(r => r.idItem == seed.idTypeItem && r.index == 13).price);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SeedShopOpensAfterItsOneOffRowsAreBoughtAndOffersTheNextSeedRow()
    {
        var gm = Farm();
        // A trillion seeds lets every purchase below succeed.
        gm.Seed = 1e12;
        gm.OpenShopSeed();
        for (int i = 0; i < 8; i++)
        {
            gm.itemShopItems[0].Buy();
        }
        gm.OpenShopSeed();
        var next = gm.listGroundData.itemSeedList.Single(r => r.index == 10);
        Assert.Equal(gm.baseScaleAllProfitsSeed.idTypeItem, next.idItem);
        // 5 * 4^12 = 5 * 16777216 = 83886080.
        Assert.Equal(5 * Math.Pow(4, 12), next.price);
        // Up to 20 more buys, stopping once every remaining row is the all-profits seed.
        for (int i = 0; i < 20 && gm.listGroundData.itemSeedList.Any(r => r.idItem != next.idItem); i++)
        {
            gm.itemShopItems[0].Buy();
        }
        Assert.All(gm.listGroundData.itemSeedList, r => Assert.Equal(next.idItem, r.idItem));
        // Reopening a shop that holds only that seed row must raise no errors.
        gm.OpenShopSeed();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SalePlantShowsADotForEachBundleOnSale()
    {
        Farm();
        var sale = Engine.Objects.Select(g => g.GetComponent<SalePlant>()).First(c => c != null);
        // Hiding and showing the object again should fill panelShow with three bundles and show
        // every dot.
        sale.gameObject.SetActive(false);
        sale.gameObject.SetActive(true);
        Assert.Equal(3, sale.panelShow.Count);
        Assert.All(sale.dot, d => Assert.True(d.gameObject.activeSelf));
    }

    [Fact]
    public void GoldBoxByStoreIsRefusedUnpaid()
    {
        var gm = Farm();
        var box = new GameObject("goldBox").AddComponent<ItemOpenBoxGoldIap>();
        int boxes = gm.CountGoldBox;
        box.buyGoldBox("goldbox0");
        // Without payment, a store purchase adds no gold box and counts no IAP.
        Assert.Equal(boxes, gm.CountGoldBox);
        Assert.Equal(0, gm.dataConfig.countIap);
    }

    [Fact]
    public void ExpPastTheThresholdLevelsUpAndPaysGems()
    {
        var gm = Farm();
        double gem = gm.Gem;
        // 40 exp is expected to be exactly one level: level 2, exp back at 0 and 15 gems.
        gm.CollectExp(gm.transform, 40);
        Assert.Equal(2, gm.dataConfig.level);
        Assert.Equal(0, gm.dataConfig.exp);
        Assert.Equal(gem + 15, gm.Gem);
    }

    [Fact]
    public void HarvestSeasonTradesTheFarmForSeeds()
    {
        var gm = Farm();
        gm.ProfitTotal = 4e6;
        gm.Profit = 100;
        gm.HarvestNow();
        // HarvestNow switches to the reset state. After 2 seconds the market confirm panel is
        // shown.
        Assert.Equal(GameManager.StateGame.reset, gm.stateGame);
        Engine.Wait(2);
        Assert.True(gm.uIControl.confirmMarketObj.activeSelf);
        gm.Reset();
        var next = GameManager.Instance;
        Assert.NotSame(gm, next);
        // Reset replaces the GameManager. A ProfitTotal of 4e6 gives 2 seeds, and gold starts
        // again at 0.
        Assert.Equal(2, next.Seed);
        Assert.Equal(0, next.Profit);
        Assert.Equal(1, next.dataConfig.countReset);
    }

    [Fact]
    public void DecorationIsBoughtForGemsAtTheShopCar()
    {
        var gm = Farm();
        gm.Gem = 150;
        Engine.Objects.First(g => g.name == "ShopCar").GetComponent<ShopCar>().buy("trash2");
        // 150 gems minus the 100 the test expects for trash2 leaves 50, and that decoration's
        // unlockDecoration becomes 2.
        Assert.Equal(50, gm.Gem);
        Assert.Equal(2, gm.GetBaseDecoration("trash2").unlockDecoration);
    }

    [Fact]
    public void RainBoostRunsUntilItsCountdownEnds()
    {
        var gm = Farm();
        gm.EndShowAdsRain();
        // The rain ad starts a countdown and raises scaleCloud above 1. Three seconds past the
        // countdown, the scale is back at 1 and the counter is hidden.
        Assert.True(gm.timeCountCloud.TotalSeconds > 0);
        Assert.True(gm.scaleCloud > 1);
        Engine.Wait(gm.timeCountCloud.TotalSeconds + 3);
        Assert.Equal(1, gm.scaleCloud);
        Assert.False(gm.uIControl.rainCountObj.activeSelf);
    }

    [Fact]
    public void RainbowMakesAPlotPayThreeTimesAsOftenUntilItsCountdownEnds()
    {
        var gm = Farm();
        gm.listGroundData.data[0].isAuto = true;
        // Automation is turned on for plot 0 first, and the test requires a positive profit per
        // second.
        double perSecond = gm.productControl[0].GetProfitPerSeconds();
        Assert.True(perSecond > 0);
        gm.ShowRainBow();
        // The rainbow triples plot 0's profit per second. After 24 hours and 3 seconds it returns
        // to the rate before.
        Assert.Equal(3 * perSecond, gm.productControl[0].GetProfitPerSeconds(), 6);
        Engine.Wait(24 * 3600 + 3);
        Assert.Equal(perSecond, gm.productControl[0].GetProfitPerSeconds(), 6);
    }
}
