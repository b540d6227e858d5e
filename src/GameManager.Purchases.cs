/*
 * Spends gold, seeds or gems on shop items and applies each item's effect; runs the rewarded-ad
 * pump and speaker boosts, the 24-hour harvest reset, the rainbow bonus, random bonus boxes,
 * experience and level-ups; and spawns flying reward effects. Each purchase follows the same path:
 * subtract the price, apply the effect chosen by idItem, make the product controls recompute
 * profit, remove the item from its list, then reopen whichever shop is visible so it rebuilds. The
 * confirm popups share the ConfirmSeed delegate, so a setup method has to store the action before
 * the matching confirm button runs it. Each timed boost keeps two copies of its timer: a TimeSpan
 * that drives a countdown coroutine started by name, and a timestamp string in dataConfig. Flying
 * effects reuse the first instance in their list when there is one, and otherwise instantiate a
 * new one under this transform.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Nothing here checks the balance, so the caller must only offer items the player can afford;
    /// Profit can go negative if it doesn't. Ids 0 to 4 are global effects, and any other id
    /// upgrades the ground whose index is idItem minus 5.
    /// </summary>
    public void buyItemGold(StructItemList str)
    {
        Profit -= str.price;
        uIControl.ShowNoti(1);
        switch (str.idItem)
        {
            case 0://tu dong mua van phong
                {
                    listGroundData.data[str.index].isAuto = true;
                    break;
                }
            case 1://cat giam thoi gian
                {
                    // Takes the remaining distance to 100 and cuts a value-percent share of it, so
                    // CutAllTime approaches 100 but stays below it while value is under 100; with
                    // value 10: 0 becomes 10, then 10 + 90*10/100 = 19.
                    float valueCut = 100 - CutAllTime;
                    CutAllTime += valueCut * (float)str.value / 100;
                    break;
                }
            case 2://buff seed bonus
                {
                    PowerSeedBonus += str.value;
                    break;
                }
            case 3://buff gia nang cap
                {
                    // Here str.value is used as a ground index, not as an amount; each purchase
                    // removes 90% of the remaining gap, so saleUpgrade goes 0, then 90, then 99.
                    float valueSale = 100 - (float)listGroundData.data[(int)str.value].saleUpgrade;
                    listGroundData.data[(int)str.value].saleUpgrade += valueSale * 90 / 100;
                    break;
                }
            case 4://tăng thu nhậpphòng
                {
                    // The global multiplier changes, so after the next tier is queued the loop
                    // below makes every product recompute its profit.
                    ScaleAllProfit *= (float)str.value;
                    StructItemList strLoad = new StructItemList();

                    // The price tier cycles every 25 purchases; for example, counter 27 gives tier
                    // 2, price basePrice * scaleValue^2 and value level[2]; level must therefore
                    // hold at least 25 entries.
                    int goldTier = listGroundData.maxIndexScaleAllProfit % 25;
                    strLoad.idItem = baseItemScaleAllProfit.idTypeItem;
                    strLoad.state = BaseItem.State.gold;
                    strLoad.price = baseItemScaleAllProfit.basePrice * Math.Pow(baseItemScaleAllProfit.scaleValue, goldTier);
                    strLoad.value = baseItemScaleAllProfit.level[goldTier];
                    // The new item takes the counter's value from before the increment, so each
                    // queued item gets a distinct index.
                    strLoad.index = listGroundData.maxIndexScaleAllProfit;

                    listGroundData.maxIndexScaleAllProfit++;
                    listGroundData.structItemList.Add(strLoad);

                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].GetProfit();
                    }
                    break;
                }
            default://nang cap phong
                {
                    // Maps the item to a ground; for example, idItem 7 multiplies ground 2's
                    // ScaleProfit, and only that ground's product recomputes its profit.
                    listGroundData.data[(str.idItem - 5)].ScaleProfit *= str.value;
                    productControl[(str.idItem - 5)].GetProfit();
                    break;
                }
        }

        Instance.ShowProfitsPerSeconds();
        // The item is removed only after its effect is applied; the shop reopened below then
        // rebuilds without it.
        listGroundData.structItemList.Remove(str);
        // Refreshes the normal shop if it is the one on screen, and the gold shop otherwise.
        if (shopItemNormal.activeInHierarchy)
        {
            OpenShopNprmal();
        }
        else
        {
            OpenShopGold();
        }
    }
    /// <summary>
    /// Seed counterpart of buyItemGold, with a different id map: 15 is the global multiplier, 25
    /// the sale cut, 14 the triple bonus, 2 the seed bonus, and any other id levels up product
    /// idItem minus 16. The seed is not checked against the price here either, and each call counts
    /// toward mission 2.
    /// </summary>
    public void buyItemSeed(StructItemList str)
    {
        Seed -= str.price;
        audioControl.BuySeed();
        uIControl.ShowNoti(0);
        CheckMission(2, 1);
        switch (str.idItem)
        {
            case 15://tăng thu nhậpphòng
                {
                    ScaleAllProfit *= (float)str.value;
                    StructItemList strLoad = new StructItemList();

                    // The tier cycles every 13 purchases of the seed counter; the exponent is 14
                    // times (seed counter / 13, integer division) plus the tier, plus 1 for tiers
                    // 6 to 9 and plus 2 for tiers 10 to 12.
                    int seedTier = listGroundData.maxIndexScaleAllProfitSeed % 13;
                    strLoad.idItem = baseScaleAllProfitsSeed.idTypeItem;
                    strLoad.state = BaseItem.State.seed;
                    if (seedTier < 6)
                    {
                        strLoad.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + seedTier));
                    }
                    else if (seedTier >= 6 && seedTier < 10)
                    {
                        // Worked example: seed counter 33 gives tier 7 and 14*2 + 7 + 1 = 36, so
                        // the price is basePrice * scaleValue^36.
                        strLoad.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + seedTier) + 1);
                    }
                    else
                    {
                        strLoad.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (14 * (listGroundData.maxIndexScaleAllProfitSeed / 13) + seedTier) + 2);
                    }

                    // The value comes from the seed item's own level table, indexed by the seed tier
                    // (0 to 12).
                    strLoad.value = baseScaleAllProfitsSeed.level[seedTier];
                    strLoad.index = listGroundData.maxIndexScaleAllProfitSeed;

                    listGroundData.maxIndexScaleAllProfitSeed++;
                    listGroundData.itemSeedList.Add(strLoad);

                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].GetProfit();
                    }
                    break;
                }
            case 2://buff seed bonus
                {
                    PowerSeedBonus += str.value;
                    break;
                }
            case 25://buff gia nang cap
                {
                    // Like the gold sale item, but each purchase removes only 20% of the remaining
                    // gap: 0, then 20, then 36.
                    float valueSale = 100 - (float)listGroundData.data[(int)str.value].saleUpgrade;
                    listGroundData.data[(int)str.value].saleUpgrade += valueSale * 20 / 100;
                    break;
                }
            case 14://buff x3 trai cay
                {
                    // str.value is the ground index; that ground's profit scale is tripled and
                    // nothing is recomputed in this case.
                    listGroundData.data[(int)str.value].ScaleProfit *= 3;
                    break;
                }
            default://nang cap phong
                {
                    // Example: idItem 18 adds (int)str.value levels to product 2, and then that
                    // product recomputes its profit.
                    productControl[(str.idItem - 16)].UpgradeLEvel((int)str.value);
                    productControl[(str.idItem - 16)].GetProfit();
                    break;
                }
        }
        Instance.ShowProfitsPerSeconds();
        // Same refresh sequence as the gold purchase, except the fallback shop is the seed shop.
        listGroundData.itemSeedList.Remove(str);
        if (shopItemNormal.activeInHierarchy)
        {
            OpenShopNprmal();
        }
        else
        {
            OpenShopSeed();
        }
    }
    /// <summary>
    /// Nothing is bought here; the purchase is stored in ConfirmSeed and the confirm popup is
    /// shown, so the buy only happens when ConfirmSeedOver50 runs.
    /// </summary>
    public void BuyItemSeedOver50(StructItemList str)
    {
        audioControl.Discover(0);
        // The closure captures str, so the item shown when the popup opened is the one bought,
        // even if the lists change in the meantime.
        ConfirmSeed = () =>
        {
            buyItemSeed(str);
            audioControl.BuySeed();
        };
        uIControl.confirmSeedObj.SetActive(true);
    }
    /// <summary>
    /// Calls the stored delegate, so one of the setup methods must have assigned ConfirmSeed first;
    /// if it is still null, the call throws.
    /// </summary>
    public void ConfirmSeedOver50()
    {
        ConfirmSeed();
        uIControl.confirmSeedObj.SetActive(false);
        audioControl.OpenButtonNormal();
    }
    /// <summary>
    /// Hides the popup without calling the delegate; the stored action stays assigned until a setup
    /// method replaces it.
    /// </summary>
    public void CloseConfrim()
    {
        uIControl.confirmSeedObj.SetActive(false);
        audioControl.OpenButtonBack();
    }
    //mua bang gem
    public void BuyGem(int index)
    {
        audioControl.GoldReach(0);
        switch (index)
        {
            case 26:
                {
                    // Adds 3 to the gem profit multiplier, then re-initialises shop slot 0 so its
                    // card shows the updated item, and makes all products recompute their profit.
                    dataConfig.scaleProfitGem += 3;
                    Gem -= baseItemGem[0].basePrice;
                    CashSpend += baseItemGem[0].basePrice;
                    itemShopItems[0].Init(baseItemGem[0], BaseItem.State.gem);
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].GetProfit();
                    }
                    uIControl.ShowNoti(uIControl.likeSpr, "Profit multiplier x " + dataConfig.scaleProfitGem, 0);
                    ShowProfitsPerSeconds();
                    break;
                }
            case 27:
                {

                    Gem -= baseItemGem[1].basePrice;
                    CashSpend += baseItemGem[1].basePrice;
                    // Grants the same seed amount that GetSeedReset reports for a reset, without
                    // resetting anything.
                    double seedGem = GetSeedReset();
                    Seed += seedGem;

                    uIControl.ShowNoti(uIControl.likeSpr, GetTextUnit(seedGem) + " seed stasted", 0);
                    break;
                }
            case 28:
                {
                    Gem -= baseItemGem[2].basePrice;
                    CashSpend += baseItemGem[2].basePrice;
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        // Advances each product by a fixed number of seconds: 4 * 3600 = 14400
                        // here, 604800 for the week and 86400 for the day below.
                        productControl[i].SetProfitAfterTimeItem(4 * 3600);
                    }
                    uIControl.ShowNoti(uIControl.likeSpr, "4 hours passed", 0);
                    break;
                }
            case 29:
                {
                    Gem -= baseItemGem[3].basePrice;
                    CashSpend += baseItemGem[3].basePrice;
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].SetProfitAfterTimeItem(7 * 24 * 3600);
                    }
                    uIControl.ShowNoti(uIControl.likeSpr, "A week passed", 0);
                    break;
                }
            case 30:
                {
                    Gem -= baseItemGem[4].basePrice;
                    CashSpend += baseItemGem[4].basePrice;
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].SetProfitAfterTimeItem(1 * 24 * 3600);
                    }
                    uIControl.ShowNoti(uIControl.likeSpr, "24 hours passed", 0);
                    break;
                }
        }
    }
    //tab in app purchase
    public void OpenThieuGem()
    {
        // Opens thieuGemObj, the popup that ConfirmThieuGem and CloseThieuGem close again.
        audioControl.OpenButtonNormal();
        audioControl.Discover(0);
        uIControl.thieuGemObj.SetActive(true);
    }
    public void ConfirmThieuGem()
    {
        // Switches to shop tab 1 before hiding the popup.
        OpenShop(1);
        uIControl.thieuGemObj.SetActive(false);
    }
    public void CloseThieuGem()
    {
        // Shows the main UI again and resumes product animations when the popup is dismissed
        // without going to the shop.
        uIControl.obj.SetActive(true);
        ChangeActiveAnimationProduct(true);
        uIControl.thieuGemObj.SetActive(false);
        audioControl.OpenButtonBack();
    }
    //mua bang gem
    public void BuyItemGem(int index)
    {
        audioControl.BuySeed();
        ConfirmSeed = () =>
        {
            BuyGem(index);
        };
        uIControl.confirmGemObj.SetActive(true);
    }
    public void ConfirmBuyItemGem()
    {
        // Runs the stored gem purchase, then logs the click under nameCashClick with the
        // _yes_cash_true suffix.
        ConfirmSeed();
        audioControl.OpenButtonNormal();
        LogEventClickTabCash(nameCashClick, nameCashClick + "_yes_cash_true");
        uIControl.confirmGemObj.SetActive(false);
    }
    public void CloseConfirmGem()
    {
        uIControl.confirmGemObj.SetActive(false);
        // Cancelling logs the same event name with the _yes_cash_false suffix; the stored delegate
        // is kept.
        LogEventClickTabCash(nameCashClick, nameCashClick + "_yes_cash_false");
        audioControl.OpenButtonBack();
    }
    public void CloseThankGem()
    {
        uIControl.thankIap.SetActive(false);
        audioControl.OpenButtonBack();
    }
    public void OpenSeedInfo()
    {
        // Toggles the seed info panel. Both branches and the second check read its state from
        // before the toggle at the end of the method, so "active" here means the panel is about to
        // close.
        if (uIControl.seedInfo.activeInHierarchy)
        {
            if (!uIControl.gameplayObj.activeInHierarchy)
            {
                uIControl.gameplayObj.SetActive(true);
            }
            uIControl.obj.SetActive(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            uIControl.obj.SetActive(false);
            // When opening, the main UI is hidden and the label is filled with the seed amount a
            // reset would return.
            uIControl.totalSeedReset.text = GetTextUnit(GetSeedReset());
        }
        // activeInHierarchy is false when a parent is inactive, and that case is handled as
        // opening.
        if (!uIControl.seedInfo.activeInHierarchy)
        {
            ChangeActiveAnimationProduct(false);
            CloseAllPopUp();
        }
        else
        {
            ChangeActiveAnimationProduct(true);
        }
        uIControl.seedInfo.SetActive(!uIControl.seedInfo.activeInHierarchy);
    }
    /// <summary>
    /// Toggles the reset panel; the main UI is hidden while the panel opens and shown again while
    /// it closes.
    /// </summary>
    public void ResetObj()
    {
        if (uIControl.obj.activeInHierarchy)
        {
            CloseAllPopUp();
            ChangeActiveAnimationProduct(false);
            uIControl.obj.SetActive(false);
        }
        else
        {
            // Closing the panel counts toward AdsControl's indexAds; once it reaches 35,
            // showAdsthuong is called, and every later close calls it again for as long as the
            // counter stays at or above 35.
            AdsControl.Instance.indexAds++;
            if (AdsControl.Instance.indexAds >= 35)
            {
                AdsControl.Instance.showAdsthuong();
            }
            if (!uIControl.gameplayObj.activeInHierarchy)
            {
                uIControl.gameplayObj.SetActive(true);
            }
            ChangeActiveAnimationProduct(true);
            uIControl.obj.SetActive(true);
        }
        if (uIControl.resetObj.activeSelf)
        {
            // The countdown was started by its string name, so it can also be stopped by name
            // here.
            StopCoroutine("countdownHarvest");
            audioControl.OpenButtonBack();

        }
        else
        {
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            uIControl.totalSeedReset.text = GetTextUnit(GetSeedReset());
            // An empty timestamp or one at or before now means harvesting is free, so the wait
            // label is hidden; otherwise the countdown coroutine shows the remaining time.
            if (dataConfig.timeHarvest == string.Empty || DateTime.Compare(ReadTimestamp(dataConfig.timeHarvest), UnbiasedTime.Instance.Now()) <= 0)
            {
                uIControl.timeHarvestTxt.gameObject.SetActive(false);
            }
            else
            {
                StartCoroutine("countdownHarvest");
            }
        }
        // The final toggle uses activeInHierarchy, while the check above used activeSelf; the two
        // differ only if a parent is inactive.
        uIControl.resetObj.SetActive(!uIControl.resetObj.activeInHierarchy);

    }
    /// <summary>
    /// The remaining time is read from the clock once, and then one second (oneSeconds) is
    /// subtracted per WaitForSeconds, so the display follows game time rather than re-reading the
    /// clock.
    /// </summary>
    IEnumerator countdownHarvest()
    {
        var timeLeft = ReadTimestamp(dataConfig.timeHarvest).Subtract(UnbiasedTime.Instance.Now());
        // Only the Hours, Minutes and Seconds components are shown, for example "Open Market After
        // : 5h3m9s"; whole days are not shown.
        uIControl.timeHarvestTxt.text = "Open Market After : " + timeLeft.Hours + "h" + timeLeft.Minutes + "m" + timeLeft.Seconds+ "s";
        uIControl.timeHarvestTxt.gameObject.SetActive(true);
        while (timeLeft.TotalSeconds > 0)
        {
            yield return new WaitForSeconds(1);
            timeLeft = timeLeft.Subtract(oneSeconds);
            uIControl.timeHarvestTxt.text = "Open Market After : " + timeLeft.Hours + "h" + timeLeft.Minutes + "m" + timeLeft.Seconds+ "s";
        }
        uIControl.timeHarvestTxt.gameObject.SetActive(false);
    }
    /// <summary>
    /// Harvest is free when the timer is empty or has passed, and otherwise needs a rewarded ad.
    /// Both paths hide the gameplay and reset panels, switch stateGame to reset, reset every
    /// product, sum their CheckCountReset results into countRes, and set the next free harvest to
    /// now plus 24 hours.
    /// </summary>
    public void HarvestNow()
    {
        if (dataConfig.timeHarvest == string.Empty || DateTime.Compare(ReadTimestamp(dataConfig.timeHarvest), UnbiasedTime.Instance.Now()) <= 0)
        {

            uIControl.gameplayObj.SetActive(false);
            uIControl.resetObj.SetActive(false);
            audioControl.OpenHarvest();
            // Both counters are zeroed before the loop because countRes is built by adding to it.
            countRes = 0;
            deCountRes = 0;
            stateGame = StateGame.reset;
            audioControl.OpenButtonNormal();
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToReset();
                countRes += productControl[i].CheckCountReset();
            }
            // The free path also calls showAdsthuong; the paid path below instead runs only inside
            // the rewarded-ad callback, so the timestamp changes only when that callback runs.
            AdsControl.Instance.showAdsthuong();
            dataConfig.timeHarvest = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(24));
        }
        else
        {
            AdsControl.Instance.showAdsRewarded(() =>
            {
                uIControl.gameplayObj.SetActive(false);
                uIControl.resetObj.SetActive(false);
                audioControl.OpenHarvest();
                countRes = 0;
                deCountRes = 0;
                stateGame = StateGame.reset;
                audioControl.OpenButtonNormal();
                ShowAds = false;
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].ChangeToReset();
                    countRes += productControl[i].CheckCountReset();
                }
                dataConfig.timeHarvest = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(24));
            }, AdType.__Market);
        }

    }
    /// <summary>
    /// Seeds are computed and credited before the ground data is replaced.
    /// </summary>
    public void Reset()
    {
        //tính hạt giống nhận lại
        Seed += GetSeedReset();

        isReset = true;
        CheckMission(1, 1);
        listGroundData = new ListGroundData();
        // Clears the saved "data" key, then counts the reset and saves dataConfig as JSON under
        // "dataconfig" before ReloadControl.Instance.Load() rebuilds the scene state.
        PlayerPrefs.SetString("data", string.Empty);
        listGroundData = new ListGroundData();
        //up reset a lần
        dataConfig.countReset++;
        PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
        ReloadControl.Instance.Load();
        LogEventReset();
    }
    /// <summary>
    /// Resumes (true) or pauses (false) every product's animation. Resuming also shows the pump
    /// only while pump time remains, shows the drone when x5Offline is set, and at tutorial step 6
    /// sets up the guided pump button.
    /// </summary>
    public void ChangeActiveAnimationProduct(bool value)
    {
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].ChangeOnAnimationProduct(value);
        }
        if (value)
        {
            if (timeCountCloud.TotalSeconds > 0)
            {
                maybom.active = true;
            }
            else
            {
                maybom.active = false;
            }
            if (dataConfig.x5Offline)
            {
                Drone.gameObject.SetActive(true);
            }
            if (dataConfig.indexTur == 6)
            {
                uIControl.btnRainObj.SetActive(true);
                uIControl.btnLoaObj.SetActive(true);
                uIControl.animNV2.Play("in");
                uIControl.txtTut2.text = "This is the pump, it help with watering the crops, Double your crop producivity.";
                // The tutorial callback opens the pump popup, moves to step 7 and writes Profit +
                // 50000 into listGroundData.profit and both gold labels directly.
                uIControl.buttonTur.Init(uIControl.btnRainObj.transform, () =>
                {
                    RainClick();
                    dataConfig.indexTur = 7;
                    listGroundData.profit = Profit + 50000;
                    uIControl.ProfitTxt.text = GetTextUnit(Profit + 50000);
                    uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 50000);
                    dataConfig.indexTur = 7;
                    uIControl.txtMissionAnim.Play();
                    uIControl.txtTut2.text = "There you have it, this will help get 100k, gold musch easier.";
                    uIControl.missionTxt.text = "Collect 100k Gold. Remember to Upgrade!" + "\n" + "Reward : 100.K gold";
                });
            }
        }
        else
        {
            // Pausing only hides the drone; the pump's active flag is left as it is.
            if (dataConfig.x5Offline)
            {
                Drone.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Toggles the pump ad popup. The prompt depends on two things: whether pump time remains (an
    /// extension by 4 hours, or a fresh start) and whether scaleCloud is 4 (x4 wording) or anything
    /// else (x2).
    /// </summary>
    public void RainClick()
    {

        if (!uIControl.gameplayObj.activeInHierarchy)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        if (timeCountCloud.TotalSeconds <= 0)
        {
            if (dataConfig.scaleCloud != 4)
            {
                uIControl.txtAskRain.text = "View a short video ads to 2x all Profits";
            }
            else
            {
                uIControl.txtAskRain.text = "View a short video ads to 4x all Profits";
            }
        }
        else
        {
            if (dataConfig.scaleCloud != 4)
            {
                uIControl.txtAskRain.text = "View a short video ads active Pump and 2x Profit by 4h!";
            }
            else
            {
                uIControl.txtAskRain.text = "View a short video ads active Pump and 4x Profit by 4h!";
            }
        }
        // Closing shows the main UI and resumes animations; opening hides and pauses them.
        if (uIControl.rainAskObj.activeInHierarchy)
        {
            uIControl.rainAskObj.SetActive(false);
            uIControl.obj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            uIControl.rainAskObj.SetActive(true);
            uIControl.obj.SetActive(false);
            ChangeActiveAnimationProduct(false);
            audioControl.OpenButtonNormal();
            audioControl.OpenPopupRain();
        }
    }

    /// <summary>
    /// Speaker version of RainClick, built on timeCountLoa and scaleLoa, with a 1-hour extension in
    /// its wording.
    /// </summary>
    public void LoaClick()
    {
        if (!uIControl.gameplayObj.activeInHierarchy)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        if (timeCountLoa.TotalSeconds <= 0)
        {
            if (dataConfig.scaleLoa != 4)
            {
                uIControl.txtAskLoa.text = "View a short video ads to 2x all Profits";
            }
            else
            {
                uIControl.txtAskLoa.text = "View a short video ads to 4x all Profits";
            }
        }
        else
        {
            if (dataConfig.scaleLoa != 4)
            {
                uIControl.txtAskLoa.text = "View a short video ads active Speaker and 2x Profit by 1h!";
            }
            else
            {
                uIControl.txtAskLoa.text = "View a short video ads active Speaker and 4x Profit by 1h!";
            }
        }
        if (uIControl.loaAskObj.activeInHierarchy)
        {
            uIControl.loaAskObj.SetActive(false);
            uIControl.obj.SetActive(true);
            ChangeActiveAnimationProduct(true);
            audioControl.OpenButtonBack();
        }
        else
        {
            uIControl.loaAskObj.SetActive(true);
            uIControl.obj.SetActive(false);
            ChangeActiveAnimationProduct(false);
            audioControl.OpenButtonNormal();
            audioControl.OpenPopupRain();
        }
    }
    /// <summary>
    /// After a rewarded ad, each product doubles its offline earnings through SetDoubleAds, and the
    /// returned amounts are added up and passed to getOffline.EndAds.
    /// </summary>
    public void ShowAdsx2Start()
    {
        AdsControl.Instance.showAdsRewarded(() =>
        {
            double extraProfit = 0;
            for (int i = 0; i < productControl.Length; i++)
            {
                extraProfit += productControl[i].SetDoubleAds();
            }
            ShowAds = false;
            getOffline.EndAds(extraProfit);
        }, AdType.__2xIncomeAds);
    }
    /// <summary>
    /// Rewarded callback for the pump. The running countdown is stopped first so that restarting it
    /// never leaves two countdowns running.
    /// </summary>
    public void EndShowAdsRain()
    {
        AdsControl.Instance.showAdsRewarded(() =>
        {
            StopCoroutine("CountDownCloud");
            audioControl.OpenButtonNormal();
            voiPhunNuoc.active = true;
            maybom.active = true;
            ShowAds = false;
            // With SunRain100 set, each watched pump ad also adds to CountFreeBox.
            if (dataConfig.SunRain100)
            {
                CountFreeBox++;
            }
            // A timer already at one day or more is set back to exactly 24 hours (for example, 25h
            // becomes 24h), and its timestamp to now plus 24 hours; this branch adds no time,
            // counts no mission and schedules no notification.
            if (timeCountCloud.Days >= 1)
            {
                timeCountCloud = new TimeSpan(24, 0, 0);
                // This text is replaced straight away by the prompt chosen just below.
                uIControl.txtAskRain.text = "The pump only works well in 24 hours!";
                dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0));
                if (dataConfig.scaleCloud != 4)
                {
                    uIControl.txtAskRain.text = "View a short video ads active Pump and 2x Profit by 4h!";
                }
                else
                {
                    uIControl.txtAskRain.text = "View a short video ads active Pump and 4x Profit by 4h!";
                }
                uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00")+":"+timeCountCloud.Minutes.ToString("00")+":"+ timeCountCloud.Seconds.ToString("00");
                uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00")+":"+timeCountCloud.Minutes.ToString("00")+":"+timeCountCloud.Seconds.ToString("00");
                StartCoroutine("CountDownCloud");
            }
            else
            {
                // Every other watch adds 4 hours; for example, 3h left becomes 7h.
                timeCountCloud = timeCountCloud.Add(new TimeSpan(4, 0, 0));
                // scaleCloud equal to 1 means no boost is running, so one starts: the saved scale
                // is used, with 0 treated as the default of 2, the timestamp is set to now plus 4
                // hours, and profits are recomputed with the new multiplier.
                if (scaleCloud == 1)
                {

                    if (dataConfig.scaleCloud == 0)
                    {
                        dataConfig.scaleCloud = 2;
                    }
                    scaleCloud = dataConfig.scaleCloud;
                    uIControl.rainCountObj.SetActive(true);
                    uIControl.rainCountObjOnAsk.SetActive(true);
                    dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now() + new TimeSpan(4, 0, 0));
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].GetProfit();
                    }
                    ShowProfitsPerSeconds();
                }
                else
                {
                    // While a boost is already running, the saved end time is pushed back 4 hours
                    // instead of being reset from now.
                    dataConfig.timeClound = WriteTimestamp(ReadTimestamp(dataConfig.timeClound) + new TimeSpan(4, 0, 0));
                }
                if (dataConfig.scaleCloud != 4)
                {
                    uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                }
                else
                {
                    uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                }
                uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" + timeCountCloud.Minutes.ToString("00") + ":" + timeCountCloud.Seconds.ToString("00");
                StartCoroutine("CountDownCloud");
                CheckMission(4, 1);
                // A non-zero "maybom" pref means a reminder may already be scheduled; it is
                // cancelled before the new reminder is set for 15 minutes before the pump runs
                // out.
                if (PlayerPrefs.GetInt("maybom") != 0)
                {
                    CancelNoti("maybom");
                }
                CallNoti(timeCountCloud.Subtract(new TimeSpan(0, 15, 0)), "Your water pump is about to run out of electricity. Come and Power Up to remain Water.", "maybom");
            }
        }, AdType.__RainAds);
    }
    /// <summary>
    /// Speaker version of EndShowAdsRain: it adds 1 hour per watch, its free box depends on loa100,
    /// it counts mission 10, and its reminder uses the "loadai" key.
    /// </summary>
    public void EndShowAdsLoa()
    {
        AdsControl.Instance.showAdsRewarded(() =>
        {
            StopCoroutine("CountDownLoa");
            audioControl.OpenButtonNormal();
            ShowAds = false;

            loaTivi.loaBat = true;
            if (dataConfig.loa100)
            {
                CountFreeBox++;
            }
            // As with the pump, one day or more is set back to exactly 24 hours, and the timestamp
            // to now plus 24 hours.
            if (timeCountLoa.Days >= 1)
            {
                timeCountLoa = new TimeSpan(24, 0, 0);
                uIControl.txtAskLoa.text = "The Speaker only works well in 24 hours!";
                dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0));
                if (dataConfig.scaleLoa != 4)
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                }
                else
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                }
                uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00")+":"+timeCountLoa.Minutes.ToString("00")+":"+ timeCountLoa.Seconds.ToString("00");
                uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00")+":"+ timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                StartCoroutine("CountDownLoa");
            }
            else
            {
                timeCountLoa = timeCountLoa.Add(new TimeSpan(1, 0, 0));
                // scaleLoa equal to 1 means the speaker is off: it starts with the saved scale (0
                // becomes 2), ends 1 hour from now, and profits are recomputed.
                if (scaleLoa == 1)
                {
                    if (dataConfig.scaleLoa == 0)
                    {
                        dataConfig.scaleLoa = 2;
                    }
                    scaleLoa = dataConfig.scaleLoa;
                    uIControl.loaCountObj.SetActive(true);
                    uIControl.loaCountObjAsk.SetActive(true);
                    dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now() + new TimeSpan(1, 0, 0));
                    for (int i = 0; i < productControl.Length; i++)
                    {
                        productControl[i].GetProfit();
                    }
                    ShowProfitsPerSeconds();
                    loaTivi.loaBat = true;
                }
                else
                {
                    // While the speaker is already on, the saved end time is extended by 1 hour.
                    dataConfig.timeLoa = WriteTimestamp(ReadTimestamp(dataConfig.timeLoa) + new TimeSpan(1, 0, 0));
                }
                CheckMission(10, 1);
                if (dataConfig.scaleLoa != 4)
                {
                    uIControl.txtAskLoa.text = "View a short video ads active Speaker and 2x Profit by 1h!";
                }
                else
                {
                    uIControl.txtAskLoa.text = "View a short video ads active Speaker and 4x Profit by 1h!";
                }
                if (dataConfig.scaleLoa != 4)
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                }
                else
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                }
                uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00")+":"+timeCountLoa.Minutes.ToString("00")+":" + timeCountLoa.Seconds.ToString("00");
                uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00")+":"+timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                StartCoroutine("CountDownLoa");

                if (PlayerPrefs.GetInt("loadai") != 0)
                {
                    CancelNoti("loadai");
                }
                CallNoti(timeCountLoa.Subtract(new TimeSpan(0, 15, 0)), "Your speaker is about to run out of electricity. Come and Power Up to remain Music.", "loadai");
            }
        }, AdType.__LoudSpeaker);
    }
    /// <summary>
    /// Adds 24 hours of rainbow time. If no bonus is running (scaleRainbow is 1), it sets
    /// scaleRainbow to 3, shows the rainbow, stamps the end time at now plus 24 hours and has
    /// products recompute cooldowns instead of profits; otherwise the saved end time moves back 24
    /// hours.
    /// </summary>
    public void ShowRainBow()
    {
        StopCoroutine("CountDownRainBow");
        timeCountRainBow = timeCountRainBow.Add(new TimeSpan(24, 0, 0));
        audioControl.Discover(0);
        if (scaleRainbow == 1)
        {
            scaleRainbow = 3;
            rainbowObj.SetActive(true);
            dataConfig.timeRainBow = WriteTimestamp(UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0));
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetCoolDown();
            }
            ShowProfitsPerSeconds();
        }
        else
        {
            dataConfig.timeRainBow = WriteTimestamp(ReadTimestamp(dataConfig.timeRainBow) + new TimeSpan(24, 0, 0));
        }
        uIControl.txtTimeRainBow.gameObject.SetActive(true);
        uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00")+":"+timeCountRainBow.Minutes.ToString("00")+":"+ timeCountRainBow.Seconds.ToString("00");
        if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
        {
            uIControl.txtTimeRainBow.gameObject.SetActive(true);
        }
        // Claiming the bonus sets the mission counter back to 0, switches every rainbow check
        // image to sprite 1 and disables the button until the countdown runs.
        dataConfig.countMission = 0;

        for (int i = 0; i < uIControl.imgRainbow.Length; i++)
        {
            uIControl.imgRainbow[i].sprite = uIControl.checkRainbowSpr[1];
        }
        uIControl.rainBowBt.interactable = false;
        uIControl.rainbowImg.sprite = uIControl.rainbowSpr[0];
        StartCoroutine("CountDownRainBow");
        audioControl.GoldReach(1);
    }
    public void CreateBox(Transform trs)
    {
        // Boxes can drop only once indexOpenLastGround is 9 or more.
        if (dataConfig.indexOpenLastGround >= 9)
        {
            if (stateGame == StateGame.normal)
            {
                //ti le xuat xu 
                int randomBox = UnityEngine.Random.Range(0, 400);
                if (randomBox == 0)
                {
                    CountFreeBox++;
                    InitBox(trs);
                }
            }
            else if (stateGame == StateGame.reset)
            {
                int randomBox = UnityEngine.Random.Range(0, 30);
                if (randomBox == 0)
                {
                    CountFreeBox++;
                    InitBox(trs);
                }
            }
            else if (stateGame == StateGame.high)
            {
                int randomBox = UnityEngine.Random.Range(0, 50);
                if (randomBox == 0)
                {
                    CountFreeBox++;
                    InitBox(trs);
                }
            }
        }

    }
    public void InitCoin(Transform trs)
    {
        // Only the first entry of the list is reused, placed at the target's exact position.
        if (coinFlyList.Count > 0)
        {
            coinFlyList[0].Init(trs.position);
        }
        else
        {
            GameObject obj = Instantiate(coinFly, this.transform);
            obj.GetComponent<CoinFly>().Init(trs.position);
        }
    }
    public void InitGem(Transform trs)
    {
        if (gemFlyList.Count > 0)
        {
            gemFlyList[0].Init(trs.position);
        }
        else
        {
            GameObject obj = Instantiate(gemFly, this.transform);
            // Newly created gem effects are offset by up to 0.4 units in x and y; reused ones from
            // the list get no offset.
            obj.GetComponent<GemFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f), 0));
        }
    }
    public void InitSeed(Transform trs)
    {
        if (seedFlyList.Count > 0)
        {
            seedFlyList[0].Init(trs.position);
        }
        else
        {
            GameObject obj = Instantiate(seedFly, this.transform);
            // The seed effect follows the same rule: new instances are offset by up to 0.4 units,
            // reused ones are not.
            obj.GetComponent<SeedFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f), 0));
        }
    }
    public void InitBox(Transform trs)
    {
        // A box shown during the reset state counts toward mission 6; CountFreeBox is already
        // increased by CreateBox, its only caller, before it calls this.
        if (stateGame == StateGame.reset)
        {
            CheckMission(6, 1);
        }
        if (boxFlyList.Count > 0)
        {
            boxFlyList[0].Init(trs.position);
        }
        else
        {
            GameObject obj = Instantiate(boxFly, this.transform);
            obj.GetComponent<BoxFly>().Init(trs.position);
        }
    }
    public void InitResetObj(Sprite spr, Vector3 pos, bool countHarvest = false)
    {
        if (resetObjControls.Count > 0)
        {
            // Passes the sprite, position and flag countHarvest to the effect, reusing the first
            // listed instance when one exists.
            resetObjControls[0].Init(spr, pos, countHarvest);
        }
        else
        {
            GameObject obj = Instantiate(resetObjFly, this.transform);
            obj.GetComponent<ResetObjControl>().Init(spr, pos, countHarvest);
        }

    }
    /// <summary>
    /// Random.Range(4, 5) with ints always returns 4, so four experience effects are spawned. The
    /// value argument is what gets added to experience.
    /// </summary>
    public void CollectExp(Transform trs, int value = 5)
    {
        int amountExp = UnityEngine.Random.Range(4, 5);
        dataConfig.exp += value;
        // The level threshold is 40 * (2 * level - 1): 40 at level 1, 120 at level 2 and 200 at
        // level 3.
        if (dataConfig.exp >= (40f * ((2 * dataConfig.level) - 1)))
        {
            // Experience is set to 0 instead of carrying the excess over (level 1 with 38 + 5 = 43
            // becomes level 2 with 0 experience), so a single call raises the level by at most
            // one.
            dataConfig.exp = 0;
            dataConfig.level++;
            uIControl.expControl.Change(dataConfig.level, 0);
            CheckMission(0, 1);
            if (!uIControl.levelUpObj.gameObject.activeSelf)
            {
                // The level-up animator is activated if it is hidden, and replays "notion1" if it
                // is already showing.
                uIControl.levelUpObj.gameObject.SetActive(true);
            }
            else
            {
                uIControl.levelUpObj.Play("notion1");
            }
            audioControl.playerUpSource.Play();

            // Each level-up grants 15 gems and records them in CashEarn.
            Gem += 15;
            CashEarn += 15;
        }
        else
        {
            // The progress bar gets the fraction of the threshold reached; for example, 60
            // experience at level 2 gives 60/120 = 0.5.
            uIControl.expControl.Change((float)(dataConfig.exp / (40f * ((2 * dataConfig.level) - 1))));
        }
        for (int i = 0; i < amountExp; i++)
        {
            // Each of the four effects reuses the first listed instance or creates a new one, and
            // both get a random offset of up to 0.8 units.
            if (expFlyList.Count > 0)
            {
                expFlyList[0].Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.8f, 0.8f), 0));
            }
            else
            {
                GameObject obj = Instantiate(expFly, this.transform);
                obj.GetComponent<ExpFly>().Init(trs.position + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.8f, 0.8f), 0));
            }
        }
    }

    /// <summary>
    /// The seeds a reset returns: one for every million of gold earned in this season, rooted.
    /// </summary>
    public double GetSeedReset()
    {
        return Math.Floor(Math.Sqrt(ProfitTotal / 1000000d));
    }
}
