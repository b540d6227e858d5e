/*
 * Handles the player-facing actions of the game manager: claiming daily missions, buying and
 * opening free and gold reward boxes, showing and claiming a monthly calendar of 24 daily rewards,
 * and opening or closing the stats, settings, feedback and exit panels. Most methods read and
 * write the shared dataConfig save data and currency properties such as Gem, Profit and CashEarn.
 * They then update widgets held by uIControl and play a cue through audioControl. Panels follow
 * one pattern: opening pauses product animations and hides the main obj and gameplayObj views, and
 * the matching Close method restores them. Three of the open methods also bump AdsControl's
 * indexAds and request an ad once it reaches 35, and every analytics event is preceded by a
 * refresh of the Firebase user properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using Facebook.Unity;
using Firebase.Analytics;
using Assets.SimpleAndroidNotifications;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Pays out a finished mission and starts its cooldown. The reward row is looked up in
    /// baseMission through the mission's stored baseMission id, so the exp and gem reads must
    /// happen before that id is overwritten below. index must be a valid position in both
    /// dataConfig.listMission and uIControl.missionUI.
    /// </summary>
    public void ClaimMission(int index)
    {
        audioControl.GoldReach(2);
        CollectExp(this.transform, baseMission[dataConfig.listMission[index].baseMission].exp);
        this.Gem += baseMission[dataConfig.listMission[index].baseMission].gem;
        
        // The gem reward is also added to CashEarn, which is later reported as the cash_earn user
        // property.
        this.CashEarn += baseMission[dataConfig.listMission[index].baseMission].gem;
        // 100 marks the slot as claimed; CheckDailyMission treats such slots as cooling down until
        // timeReset passes.
        dataConfig.listMission[index].baseMission = 100;
        dataConfig.listMission[index].currentValue = 0;
        // The cooldown ends eight hours after the current unbiased time; a claim at 10:00 makes
        // the slot eligible again from 18:00.
        dataConfig.listMission[index].timeReset = this.WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(8));
        this.uIControl.missionUI[index].Init(index);

        // countMission only grows here, and it decides how many rainbow checkmarks are lit.
        dataConfig.countMission++;

        int max = 0;

        // Lights the first countMission icons and dims the rest, so max ends as the smaller of
        // countMission and the icon count. With 5 icons and countMission 3, icons 0 to 2 get
        // checkRainbowSpr[0] and icons 3 to 4 get checkRainbowSpr[1].
        for (int i = 0; i < uIControl.imgRainbow.Length; i++)
        {
            if (i < dataConfig.countMission)
            {
                max++;
                uIControl.imgRainbow[i].sprite = uIControl.checkRainbowSpr[0];
            }
            else
            {
                uIControl.imgRainbow[i].sprite = uIControl.checkRainbowSpr[1];
            }
        }

        // The rainbow button is enabled and shown only when every icon is lit. Once countMission
        // exceeds the icon count, max stays at the length, so later claims keep it enabled.
        if (max == uIControl.imgRainbow.Length)
        {
            uIControl.rainBowBt.interactable = true;
            ShowRainBow();
            uIControl.rainbowImg.sprite = uIControl.rainbowSpr[0];
        }
        else
        {
            uIControl.rainBowBt.interactable = false;
        }
    }

    /// <summary>
    /// Spends 80 gems for three stored free boxes. The boxes are added to CountFreeBox, which
    /// BuyFreeBox consumes, and none is opened here. With too few gems the OpenThieuGem prompt is
    /// shown instead.
    /// </summary>
    public void Buy3Box()
    {
        if (this.Gem >= 80)
        {
            this.Gem -= 80;
            // CashSpend accumulates gems spent and is reported as the cash_spend user property.
            this.CashSpend += 80;
            this.CountFreeBox += 3;
            uIControl.ShowNoti(uIControl.boxSpr[0], "Thank you", 0);
            uIControl.itemOpenBox.Init();
            audioControl.GoldReach(0);
        }
        else
        {
            OpenThieuGem();
        }
    }

    /// <summary>
    /// Opens one normal box, paying with a stored free box if there is one and otherwise with
    /// Profit.
    /// </summary>
    public void BuyFreeBox()
    {
        
        if (this.CountFreeBox > 0)
        {
            this.CountFreeBox--;
            uIControl.itemOpenBox.Init();
            OpenBoxNormal(0);
            uIControl.ShowNoti(uIControl.boxSpr[0], "Thank you", 0);
        }
        else
        {
            // The Profit price triples with each paid opening: 1e19 × 3^countOpenBox, so counts 0,
            // 1 and 2 cost 1e19, 3e19 and 9e19. Openings paid with a free box do not advance
            // countOpenBox.
            double cost = Math.Pow(10, 19) * Math.Pow(3, Instance.dataConfig.countOpenBox);

            // If Profit falls short, nothing happens and no message is shown.
            if (cost <= this.Profit)
            {
                this.Profit -= cost;
                dataConfig.countOpenBox++;
                uIControl.itemOpenBox.Init();
                OpenBoxNormal(0);
                uIControl.ShowNoti(uIControl.boxSpr[0], "Thank you", 0);
            }
        }
    }

    /// <summary>
    /// Gold boxes come in batches of three. With none stored, 150 gems buys three without opening
    /// any; with some stored, each call opens one and decrements the count.
    /// </summary>
    public void BuyGoldBox()
    {
        if (CountGoldBox == 0)
        {
            if (this.Gem >= 150)
            {
                this.Gem -= 150;
                this.CashSpend += 150;
                CountGoldBox = 3;
                uIControl.itemOpenBoxGold.Init();
                uIControl.ShowNoti(uIControl.boxSpr[1], "Thank you", 0);
            }
            else
            {
               OpenThieuGem();
            }
        }
        else
        {
            OpenBoxNormal(1);
            CountGoldBox--;
            uIControl.itemOpenBoxGold.Init();
        }
    }
    /// <summary>
    /// Grants index gold boxes from a purchase and opens them all in sequence. The coroutine takes
    /// each box back off CountGoldBox as it opens it, so the count ends where it started; from 1
    /// with index 3 it goes to 4, then 3, 2 and 1 at half-second steps.
    /// </summary>
    public void BuyGoldBoxIAP(int index)
    {
        CountGoldBox += index;
        // StartCoroutine runs up to the first yield at once, so the first box opens before the
        // notice below is shown.
        StartCoroutine(openNormalBoxIAP(index));
        uIControl.ShowNoti(uIControl.boxSpr[1], "Thank you", 0);
    }

    /// <summary>
    /// Opens one gold box, waits 0.5 seconds, then starts a fresh coroutine for the remaining count
    /// rather than looping. An index of 0 or less ends the chain without opening anything.
    /// </summary>
    public IEnumerator openNormalBoxIAP(int index)
    {
        if (index > 0)
        {
            OpenBoxNormal(1);
            index--;
            CountGoldBox--;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(openNormalBoxIAP(index));
        }
    }

    /// <summary>
    /// Sets the mission badge. It turns green when any unclaimed mission has reached its target
    /// count. Otherwise it turns red when there is an unclaimed mission or a claimed one whose
    /// cooldown has expired, and in every other case both badges are hidden.
    /// </summary>
    public void CheckDailyMission()
    {
        // The green check runs over all missions first, so a completed mission takes priority over
        // every other state.
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            // The test against 100 comes first, so the claimed marker is never used as an index
            // into baseMission.
            if (dataConfig.listMission[i].baseMission != 100 && dataConfig.listMission[i].currentValue >= baseMission[dataConfig.listMission[i].baseMission].Count)
            {
                if (uIControl.redDailyMission.activeSelf)
                {
                    uIControl.redDailyMission.SetActive(false);
                }
                if (!uIControl.greenDailyMission.activeSelf)
                {
                    uIControl.greenDailyMission.SetActive(true);
                }
                return;
            }
        }
        // Returns on the first mission that is still unclaimed or whose cooldown has passed;
        // claimed missions that are still cooling down are skipped.
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            if (dataConfig.listMission[i].baseMission != 100)
            {
                if (!uIControl.redDailyMission.activeSelf)
                {
                    uIControl.redDailyMission.SetActive(true);
                }
                if (uIControl.greenDailyMission.activeSelf)
                {
                    uIControl.greenDailyMission.SetActive(false);
                }
                return;
            }
            else
            {
                // A Compare result of zero or less means the stored reset time is now or earlier.
                if (DateTime.Compare(Instance.ReadTimestamp(Instance.dataConfig.listMission[i].timeReset), UnbiasedTime.Instance.Now()) <= 0)
                {
                    if (!uIControl.redDailyMission.activeSelf)
                    {
                        uIControl.redDailyMission.SetActive(true);
                    }
                    if (uIControl.greenDailyMission.activeSelf)
                    {
                        uIControl.greenDailyMission.SetActive(false);
                    }
                    return;
                }
            }
        }
        // Reached only when every mission is claimed and still cooling down, so both badges are
        // hidden.
        if (uIControl.redDailyMission.activeSelf)
        {
            uIControl.redDailyMission.SetActive(false);
        }
        if (uIControl.greenDailyMission.activeSelf)
        {
            uIControl.greenDailyMission.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the daily-bonus red dot when nothing has been claimed yet or the date differs from
    /// the last claim.
    /// </summary>
    public void CheckRedDaily()
    {
        if (this.dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Date != this.ReadTimestamp(this.dataConfig.timeDailybonus).Date)
        {
            if (!this.uIControl.notiRedDailyBonus.activeSelf)
            {
                uIControl.notiRedDailyBonus.SetActive(true);
            }
        }
        else
        {
            if (this.uIControl.notiRedDailyBonus.activeSelf)
            {
                uIControl.notiRedDailyBonus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the daily-bonus calendar. The first block runs only if the panel is not already open:
    /// it hides other popups and the main views, picks the online or offline reward view, and sets
    /// the claim button animation. The second block rebuilds the calendar on the first open of the
    /// session and again whenever the day changed since the last claim.
    /// </summary>
    public void ShowDailyBonus()
    {
        // Every open counts toward the shared ad counter, and from 35 on each call asks AdsControl
        // to show an ad.
        AdsControl.Instance.indexAds++;

        if(AdsControl.Instance.indexAds >=35)
        {
            AdsControl.Instance.showAdsthuong();
        }
        if (!this.uIControl.dailyBonusObj.activeSelf)
        {
            CloseAllPopUp();
            audioControl.OpenButtonNormal();
            ChangeActiveAnimationProduct(false);
            uIControl.dailyBonusObj.SetActive(true);
            if (uIControl.missionObj.activeSelf)
            {
                uIControl.missionObj.SetActive(false);
            }
            uIControl.obj.SetActive(false);
            uIControl.gameplayObj.SetActive(false);
            if (uIControl.notiRedDailyBonus.activeSelf)
            {
                uIControl.notiRedDailyBonus.SetActive(false);
            }
            // Reachability reports only the network type the device is on, not whether any server
            // can be reached.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (uIControl.onRewardObj.activeSelf) { uIControl.onRewardObj.SetActive(false); }
                if(!uIControl.offRewardObj.activeSelf) { uIControl.offRewardObj.SetActive(true); }
            }
            else
            {
                if(!uIControl.onRewardObj.activeSelf) { uIControl.onRewardObj.SetActive(true); }
                if(uIControl.offRewardObj.activeSelf) { uIControl.offRewardObj.SetActive(false); }
            }
            // The claim button turns on only when today is unclaimed and a reward is left. An
            // index of 24 or above means the whole month has been claimed.
            if (this.dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Date != this.ReadTimestamp(this.dataConfig.timeDailybonus).Date)
            {
                if (this.dataConfig.indexDailyBonus <= 23)
                {
                    this.uIControl.btnClaimDailyBonus.Play("btclaimon");
                }
                else
                {
                    this.uIControl.btnClaimDailyBonus.Play("btclaimoff");
                }
            }
            else
            {
                this.uIControl.btnClaimDailyBonus.Play("btclaimoff");
            }
        }

        // OpenDaily is set here and read on later calls, so the rebuild does not repeat on every
        // open within one day.
        if (!OpenDaily || (OpenDaily && (this.dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Date != this.ReadTimestamp(this.dataConfig.timeDailybonus).Date)))
        {
            OpenDaily = true;
            // Months 1 to 12 map to English names; the default branch leaves the previous text in
            // place.
            switch (UnbiasedTime.Instance.Now().Month)
            {
                case 1:
                    uIControl.txtMonth.text = "January!";
                    break;
                case 2:
                    uIControl.txtMonth.text = "February!";
                    break;
                case 3:
                    uIControl.txtMonth.text = "March!";
                    break;
                case 4:
                    uIControl.txtMonth.text = "April!";
                    break;
                case 5:
                    uIControl.txtMonth.text = "May!";
                    break;
                case 6:
                    uIControl.txtMonth.text = "June!";
                    break;
                case 7:
                    uIControl.txtMonth.text = "July!";
                    break;
                case 8:
                    uIControl.txtMonth.text = "August!";
                    break;
                case 9:
                    uIControl.txtMonth.text = "September!";
                    break;
                case 10:
                    uIControl.txtMonth.text = "October!";
                    break;
                case 11:
                    uIControl.txtMonth.text = "November!";
                    break;
                case 12:
                    uIControl.txtMonth.text = "December!";
                    break;
                default:
                    break;
            }
            // A new month, or no claim ever, restarts the calendar at slot 0 and clears
            // buyMonthPack. ClampDaily does not do this reset itself, so the index it reads goes
            // back to 0 only after this method has run in the new month.
            if (this.dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Month != this.ReadTimestamp(this.dataConfig.timeDailybonus).Month)
            {
                this.dataConfig.indexDailyBonus = 0;
                this.dataConfig.buyMonthPack = false;
            }

            // Slots before indexDailyBonus show their collected mark, while the current slot and
            // all later ones hide it.
            for (int i = 0; i < uIControl.collectedDaily.Length; i++)
            {
                if (i < dataConfig.indexDailyBonus)
                {
                    if (!uIControl.collectedDaily[i].activeSelf)
                    {
                        uIControl.collectedDaily[i].SetActive(true);
                    }
                }
                else if (i == dataConfig.indexDailyBonus)
                {
                    if (uIControl.collectedDaily[i].activeSelf)
                    {
                        uIControl.collectedDaily[i].SetActive(false);
                    }

                    // When today is unclaimed, slot indexDailyBonus holds today's reward and the
                    // tomorrow marker goes on the next slot; index 5 puts it on slot 6. At index
                    // 22 or more the marker is hidden.
                    if (dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Date != this.ReadTimestamp(this.dataConfig.timeDailybonus).Date)
                    {
                        if (dataConfig.indexDailyBonus >= 22)
                        {
                            if (uIControl.tomorrow.gameObject.activeSelf)
                            {
                                uIControl.tomorrow.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (!uIControl.tomorrow.gameObject.activeSelf)
                            {
                                uIControl.tomorrow.gameObject.SetActive(true);
                            }
                            // Reparenting keeps the marker's world position, so the zero local
                            // position is what centres it on its new parent.
                            uIControl.tomorrow.parent = uIControl.collectedDaily[dataConfig.indexDailyBonus + 1].transform.parent;
                            uIControl.tomorrow.localPosition = Vector3.zero;
                        }
                    }
                    else
                    {
                        // When today is already claimed, ClampDaily has advanced the index, so
                        // slot indexDailyBonus holds tomorrow's reward. After claiming slot 5 the
                        // index is 6 and the marker sits on slot 6; from index 23 on it is hidden.
                        if (dataConfig.indexDailyBonus >= 23)
                        {
                            if (uIControl.tomorrow.gameObject.activeSelf)
                            {
                                uIControl.tomorrow.gameObject.SetActive(false);
                            }

                        }
                        else
                        {
                            if (!uIControl.tomorrow.gameObject.activeSelf)
                            {
                                uIControl.tomorrow.gameObject.SetActive(true);
                            }
                            uIControl.tomorrow.parent = uIControl.collectedDaily[dataConfig.indexDailyBonus].transform.parent;
                            uIControl.tomorrow.localPosition = Vector3.zero;
                        }


                    }
                }
                else
                {
                    if (uIControl.collectedDaily[i].activeSelf)
                    {
                        uIControl.collectedDaily[i].SetActive(false);
                    }
                }
            }

            // The final reward previews the current month's legend product from baseLegendMonth,
            // indexed by month minus one, so January uses entry 0.
            uIControl.ava28.sprite = baseLegendMonth[(UnbiasedTime.Instance.Now().Month - 1)].defaultGroundSpr;
            int index = GetIndexDataZigg(baseLegendMonth[(UnbiasedTime.Instance.Now().Month - 1)].idProduct);
            // The frame and boost label depend on the product's index. Indices 0 to 3 share one
            // style showing 2500%, and index 4 shows 20000%. Higher indices alternate colour by
            // parity and show baseBoots plus speedBoots per step above 5, so index 7 gets
            // frameColor[4] and baseBoots + 2 × speedBoots.
            switch (dataConfig.dataZiggProducts[index].index)
            {
                case 0:
                    uIControl.bg28.color = frameColor[3];
                    uIControl.frame28.sprite = frameSpr[1];
                    uIControl.scale28.text = "2500%";
                    break;
                case 1:
                    uIControl.bg28.color = frameColor[3];
                    uIControl.frame28.sprite = frameSpr[1];
                    uIControl.scale28.text = "2500%";
                    break;
                case 2:
                    uIControl.bg28.color = frameColor[3];
                    uIControl.frame28.sprite = frameSpr[1];
                    uIControl.scale28.text = "2500%";
                    break;
                case 3:
                    uIControl.bg28.color = frameColor[3];
                    uIControl.frame28.sprite = frameSpr[1];
                    uIControl.scale28.text = "2500%";
                    break;
                case 4:
                    uIControl.bg28.color = frameColor[4];
                    uIControl.frame28.sprite = frameSpr[2];
                    uIControl.scale28.text = "20000%";
                    break;
                default:
                    if (dataConfig.dataZiggProducts[index].index % 2 == 1)
                    {
                        uIControl.bg28.color = frameColor[4];
                    }
                    else
                    {
                        uIControl.bg28.color = frameColor[5];
                    }

                    uIControl.frame28.sprite = frameSpr[2];
                    uIControl.scale28.text = GetTextUnit(baseBoots + (dataConfig.dataZiggProducts[index].index - 5) * speedBoots) + "%";
                    break;
            }
        }
    }

    /// <summary>
    /// Claims today's reward when nothing has been claimed on this date and a slot from
    /// 0 to 23 remains. It marks the slot, turns off the claim button and stamps the claim time,
    /// then applies the reward for the current index and advances the index. A second call on the
    /// same day does nothing.
    /// </summary>
    public void ClampDaily()
    {
        if (this.dataConfig.timeDailybonus == string.Empty || UnbiasedTime.Instance.Now().Date != this.ReadTimestamp(this.dataConfig.timeDailybonus).Date)
        {
            if (this.dataConfig.indexDailyBonus <= 23)
            {
                this.uIControl.collectedDaily[this.dataConfig.indexDailyBonus].SetActive(true);
                this.uIControl.btnClaimDailyBonus.Play("btclaimoff");
                audioControl.OpenButtonNormal();
                audioControl.GoldReach(0);
                uIControl.ShowNoti(uIControl.likeSpr, "Daily Reward Collected", 0);
                // The timestamp is written before the reward is applied. ShowDailyBonus,
                // CheckRedDaily and this method all compare against this value.
                this.dataConfig.timeDailybonus = this.WriteTimestamp(UnbiasedTime.Instance.Now());
                // Rewards repeat a rough cycle of gems, free boxes, four hours of profit, a Seed
                // multiplier and a Profit multiplier, with amounts growing through the month. Slot
                // 23 upgrades the month's legend product.
                switch (this.dataConfig.indexDailyBonus)
                {
                    case 0:
                        Gem += 5;
                        
                        CashEarn += 5;
                        break;
                    case 1:
                        CountFreeBox += 2;
                        
                        break;
                    case 2:
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            // 4 * 60 * 60 is 14400 seconds, so each product pays out four hours of
                            // profit at once.
                            productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
                        }
                        
                        break;
                    case 3:
                        Seed *= 1.4f;
                        
                        break;
                    case 4:
                        Profit *= 2;
                        break;
                    case 5:
                        // After scaleProfitGem is raised, every product recomputes its profit and
                        // the per-second display is refreshed.
                        dataConfig.scaleProfitGem += 3;
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].GetProfit();
                        }
                        ShowProfitsPerSeconds();

                        break;
                    case 6:
                        Gem += 10;
                        CashEarn += 10;
                        break;
                    case 7:
                        CountFreeBox += 3;
                        
                        break;
                    case 8:
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
                        }
                        
                        break;
                    case 9:
                        Seed *= 1.6f;
                        
                        break;
                    case 10:
                        Profit *= 4f;
                        break;
                    case 11:
                        CountFreeBox += 10;
                        
                        break;
                    case 12:
                        Gem += 25;
                        CashEarn += 25;
                        break;
                    case 13:
                        CountFreeBox += 5;
                        
                        break;
                    case 14:
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
                        }
                        
                        break;
                    case 15:
                        Seed *= 1.8f;
                        
                        break;
                    case 16:
                        Profit *= 8f;
                        break;
                    case 17:
                        CountFreeBox += 15;
                        
                        break;
                    case 18:
                        Gem += 75;
                        CashEarn += 75;
                        break;
                    case 19:
                        CountFreeBox += 8;
                        
                        break;
                    case 20:
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].SetProfitAfterTimeItem(4 * 60 * 60);
                        }
                        
                        break;
                    case 21:
                        Seed *= 2;
                        
                        break;
                    case 22:
                        Profit *= 16f;
                        break;
                    case 23:
                        // Finds the month's legend product in dataConfig.dataZiggProducts the same
                        // way ShowDailyBonus does for its preview.
                        int index = GetIndexDataZigg(baseLegendMonth[(UnbiasedTime.Instance.Now().Month - 1)].idProduct);
                        // At index 3 or below, the product jumps straight to index 4 with every
                        // gold flag set. If it was at 0, the unlock counter grows and the product
                        // is taken out of listLock.
                        if (dataConfig.dataZiggProducts[index].index <= 3)
                        {
                            if(dataConfig.dataZiggProducts[index].index == 0)
                            {
                                CountProductUnlock++;
                            }
                            dataConfig.dataZiggProducts[index].index = 4;
                            for(int i =0;i< dataConfig.dataZiggProducts[index].gold.Length; i++)
                            {
                                dataConfig.dataZiggProducts[index].gold[i] = 1;
                            }


                            if (listLock.Contains(GetBaseProduct(dataConfig.dataZiggProducts[index].idProduct)))
                            {
                                listLock.Remove(GetBaseProduct(dataConfig.dataZiggProducts[index].idProduct));
                            }
                        }
                        else
                        {
                            // At index 4 or higher, the product gains one index and its blue and
                            // blue1 flag arrays are rewritten.
                            dataConfig.dataZiggProducts[index].index++;
                            if ((dataConfig.dataZiggProducts[index].index - 2) == 0)
                            {
                                for (int i = 0; i < dataConfig.dataZiggProducts[index].blue.Length; i++)
                                {
                                    dataConfig.dataZiggProducts[index].blue[i] = 1;
                                    dataConfig.dataZiggProducts[index].blue1[i] = 0;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < dataConfig.dataZiggProducts[index].blue.Length; i++)
                                {
                                    dataConfig.dataZiggProducts[index].blue[i] = 0;
                                    dataConfig.dataZiggProducts[index].blue1[i] = 1;
                                }
                            }
                        }

                        // After the upgrade, every product recomputes its profit and boost values.
                        for (int i = 0; i < productControl.Length; i++)
                        {
                            productControl[i].GetProfit();
                            productControl[i].changeBootsValue();
                        }
                        break;
                    default:
                        break;
                }
                // Advancing the index moves the calendar to the next slot, and past 23 it blocks
                // further claims for the month.
                dataConfig.indexDailyBonus++;
            }
        }
    }

    /// <summary>
    /// Hides the calendar and restores the main views and product animations that ShowDailyBonus
    /// turned off.
    /// </summary>
    public void CloseDaily()
    {
        this.uIControl.dailyBonusObj.SetActive(false);
        this.uIControl.obj.SetActive(true);
        this.uIControl.gameplayObj.SetActive(true);
        ChangeActiveAnimationProduct(true);
        audioControl.OpenButtonBack();
    }


    /// <summary>
    /// Opens the stats panel showing level, reset count, unlocked product count and total profit
    /// earned formatted by GetTextUnit. Unlike the other panels it leaves gameplayObj as it is. It
    /// only makes the uIControl object active when gameplayObj is hidden.
    /// </summary>
    public void OpenStats()
    {
      
        audioControl.OpenButtonNormal();
        uIControl.statsObj.SetActive(true);
        ChangeActiveAnimationProduct(false);

        if (!uIControl.gameplayObj.activeSelf)
        {
            uIControl.gameObject.SetActive(true);
        }
        if (uIControl.obj.activeSelf)
        {
            uIControl.obj.SetActive(false);
        }
        this.uIControl.statsLevelTxt.text = dataConfig.level.ToString();
        this.uIControl.statsHarvestTxt.text = dataConfig.countReset.ToString();
        this.uIControl.statsCropTxt.text = CountProductUnlock.ToString();
        this.uIControl.statsGoldTxt.text = GetTextUnit(dataConfig.profitEarn);
    }
    /// <summary>
    /// Restores obj only when it is hidden, which skips a redundant SetActive call.
    /// </summary>
    public void CloseStats()
    {
      
        this.uIControl.statsObj.SetActive(false);
        ChangeActiveAnimationProduct(true);
        audioControl.OpenButtonBack();
        if(!uIControl.obj.activeSelf)
        {
            uIControl.obj.SetActive(true);
        }
    }

    /// <summary>
    /// Opens settings, counting toward the ad threshold as the calendar does. The slider positions
    /// load from PlayerPrefs, with 1 as the default when nothing has been saved.
    /// </summary>
    public void OpenSetting()
    {
        AdsControl.Instance.indexAds++;

        if(AdsControl.Instance.indexAds>=35)
        {
            AdsControl.Instance.showAdsthuong();
        }
        
        
        audioControl.OpenButtonNormal();
        this.uIControl.settingObj.SetActive(true);
        // The music key is spelled mussic, and ChangeMusic writes the same key, so the two must
        // stay matched.
        this.uIControl.musicSlider.value = PlayerPrefs.GetFloat("mussic", 1);
        this.uIControl.soundSlider.value = PlayerPrefs.GetFloat("sound", 1);
        ChangeActiveAnimationProduct(false);
        uIControl.obj.SetActive(false);
        uIControl.gameplayObj.SetActive(false);

    }
    /// <summary>
    /// Opens the feedback panel with the same ad counting and view hiding as settings, and also
    /// reloads both sound sliders from PlayerPrefs.
    /// </summary>
    public void OpenFeedBack()
    {
        AdsControl.Instance.indexAds++;

        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }

        audioControl.OpenButtonNormal();
        this.uIControl.panelFeedBack.SetActive(true);
        this.uIControl.musicSlider.value = PlayerPrefs.GetFloat("mussic", 1);
        this.uIControl.soundSlider.value = PlayerPrefs.GetFloat("sound", 1);
        
        ChangeActiveAnimationProduct(false);
        uIControl.obj.SetActive(false);
        uIControl.gameplayObj.SetActive(false);

    }
    /// <summary>
    /// CloseFeedBack, CloseExitGame and CloseSetting each hide their own panel, then restore the
    /// main views and product animations.
    /// </summary>
    public void CloseFeedBack()
    {
        this.uIControl.panelFeedBack.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();
        uIControl.gameplayObj.SetActive(true);
    }
    public void CloseExitGame()
    {
        this.uIControl.panelExitGame.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();
        uIControl.gameplayObj.SetActive(true);
    }
    public void CloseSetting()
    {
        this.uIControl.settingObj.SetActive(false);
        ChangeActiveAnimationProduct(true);
        uIControl.obj.SetActive(true);
        audioControl.OpenButtonBack();
        uIControl.gameplayObj.SetActive(true);
    }
    /// <summary>
    /// Saves the sound slider value to PlayerPrefs before applying it, so OpenSetting shows the
    /// same value next time.
    /// </summary>
    public void ChangeSound()
    {
        PlayerPrefs.SetFloat("sound", this.uIControl.soundSlider.value);
            audioControl.ChangeSound(this.uIControl.soundSlider.value);
       
    }
    /// <summary>
    /// Works like ChangeSound but for music, under the mussic key.
    /// </summary>
    public void ChangeMusic()
    {
        PlayerPrefs.SetFloat("mussic", this.uIControl.musicSlider.value);
            audioControl.ChangeMusic(this.uIControl.musicSlider.value);
        
    }

    /// <summary>
    /// Adds one second each second to both the dataConfig and listGroundData online counters for as
    /// long as the coroutine runs. WaitForSeconds uses scaled time, so changing Time.timeScale
    /// changes the counting speed. Unity stops the coroutine when this object is deactivated or
    /// destroyed.
    /// </summary>
    IEnumerator CountTimeOnline()
    {
       
        while (true)
        {
            
            yield return new WaitForSeconds(1f);
            dataConfig.timeOnline++;
            listGroundData.timeOnline++;
        }
    }

    /// <summary>
    /// Sends a reset event. Its play-time values come from listGroundData, while LogEventIAP reads
    /// the dataConfig counters; CountTimeOnline advances both.
    /// </summary>
    public void LogEventReset()
    {
        LogUserProPerties();
        Parameter[] Parameters =
 {
  new Parameter("player_level", dataConfig.level.ToString()),
            new Parameter("played_time",listGroundData.timeOpen.ToString()),
            new Parameter("time_reset", dataConfig.countReset.ToString()),
            new Parameter("total_ads_view", listGroundData.countAds.ToString()),
            new Parameter("play_online_time", listGroundData.timeOnline.ToString()),
            new Parameter("play_offline_time", listGroundData.timeOffline.ToString()),


 };

        FirebaseAnalytics.LogEvent(
          "reset",
          Parameters);
    }

    /// <summary>
    /// Logs cash_in_game with the caller's type string.
    /// </summary>
    public void LogEvenCash(string type)
    {
        LogUserProPerties();
        Parameter[] Parameters =
 {
            new Parameter("type",type),
 };

        FirebaseAnalytics.LogEvent(
          "cash_in_game",
         Parameters);
    }

    /// <summary>
    /// Logs an ads event with the given status and type. Like every logger here, it first pushes
    /// the current user properties, so the event carries fresh values.
    /// </summary>
    public void LogEvenAds(string status, string type)
    {
        LogUserProPerties();
        Parameter[] Parameters =
 {
            new Parameter("status",status),
            new Parameter("type",type),
 };
        FirebaseAnalytics.LogEvent(
          "ads",
         Parameters);
    }

    /// <summary>
    /// Logs an iap event with the product id and the current online and offline times from
    /// dataConfig.
    /// </summary>
    public void LogEventIAP(string id)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("iap_type",id),
            new Parameter("play_online_time", dataConfig.timeOnline.ToString()),
            new Parameter("play_offline_time", dataConfig.timeOffline.ToString()),

        };
        FirebaseAnalytics.LogEvent(
            "iap",
            Parameters);
    }
    /// <summary>
    /// Parameter names are sent exactly as written, including the capitalised Click_Button_sale and
    /// Test_icon.
    /// </summary>
    public void LogEventClickButtonSale(string id, string name)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("Click_Button_sale",id),
            new Parameter("Test_icon",name),

        };
        FirebaseAnalytics.LogEvent(
            "Click_Button_sale",
            Parameters);
    }

    /// <summary>
    /// The three tab loggers differ only in event name, plus an extra status parameter for
    /// Cash_Tab.
    /// </summary>
    public void LogEventClickTabItem(string id)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("id",id),
           

        };
        FirebaseAnalytics.LogEvent(
            "Item_Tab",
            Parameters);
    }

    public void LogEventClickTabIap(string id)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("id",id),


        };
        FirebaseAnalytics.LogEvent(
            "IAP_Tab",
            Parameters);
    }

    public void LogEventClickTabCash(string id, string status)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("id",id),
            new Parameter("status",status),

        };
        FirebaseAnalytics.LogEvent(
            "Cash_Tab",
            Parameters);
    }

    /// <summary>
    /// Logs a decoration purchase with the id under a name parameter.
    /// </summary>
    public void LogEventBuyDecoration(string id)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("name",id),

        };
        FirebaseAnalytics.LogEvent(
            "Buy_Decoration",
            Parameters);
    }
    /// <summary>
    /// Logs a plant unlock with the id under a name parameter.
    /// </summary>
    public void LogEventPlant(string id)
    {
        LogUserProPerties();
        Parameter[] Parameters =
        {
            new Parameter("name",id),

        };
        FirebaseAnalytics.LogEvent(
            "Unlock_Plant",
            Parameters);
    }

    /// <summary>
    /// Logs open_game and then recounts unlocked plants. Because the recount runs after
    /// LogUserProPerties, the unlock_plant property sent with this event is the stored value from
    /// before the recount.
    /// </summary>
    public void LogEventOpenGame()
    {
        LogUserProPerties();
        FirebaseAnalytics.LogEvent(
            "open_game");
        checkUnlockPlant();
    }

    /// <summary>
    /// Recounts dataConfig.plant_unlock from zero. Products with qualityItem below 4 count once
    /// their index is nonzero, and the others only once their index exceeds 1. A quality 2 product
    /// at index 1 counts; a quality 4 product at index 1 does not.
    /// </summary>
    public void checkUnlockPlant()
    {
        dataConfig.plant_unlock = 0;
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (GetBaseProduct(dataConfig.dataZiggProducts[i].idProduct).qualityItem < 4)
            {
                if (dataConfig.dataZiggProducts[i].index != 0)
                {
                    dataConfig.plant_unlock += 1;
                }
            }
            else
            {
                if (dataConfig.dataZiggProducts[i].index>1)
                {
                    dataConfig.plant_unlock += 1;
                }
            }


        }
    }
    /// <summary>
    /// Pushes twelve counters as Firebase user properties, each converted to a string, using the
    /// dataConfig and Cash* values at the moment of the call.
    /// </summary>
    public void LogUserProPerties()
    {
        FirebaseAnalytics.SetUserProperty(
          "player_level",
          dataConfig.level.ToString());

        FirebaseAnalytics.SetUserProperty(
         "reset_time",
         dataConfig.countReset.ToString());

        FirebaseAnalytics.SetUserProperty(
         "click_sale",
         dataConfig.countClickSale.ToString());

        FirebaseAnalytics.SetUserProperty(
         "iap_time",
         dataConfig.countIap.ToString());

        FirebaseAnalytics.SetUserProperty(
         "start_time",
         dataConfig.countStartTime.ToString());

        FirebaseAnalytics.SetUserProperty(
         "play_online_time",
         dataConfig.timeOnline.ToString());

        FirebaseAnalytics.SetUserProperty(
         "play_offline_time",
         dataConfig.timeOffline.ToString());

        FirebaseAnalytics.SetUserProperty(
         "tur_step",
         dataConfig.indexTur.ToString());

        FirebaseAnalytics.SetUserProperty(
         "cash_purchase",
         this.CashPurchase.ToString());

        FirebaseAnalytics.SetUserProperty(
         "cash_earn",
         this.CashEarn.ToString());

        FirebaseAnalytics.SetUserProperty(
         "cash_spend",
         this.CashSpend.ToString());

        FirebaseAnalytics.SetUserProperty(
         "unlock_plant",
         dataConfig.plant_unlock.ToString());
    }

    /// <summary>
    /// Opens a store listing through Application.OpenURL.
    /// </summary>
    public void OpenMoreGame()
    {
        Application.OpenURL("market://details?id=com.example.moregames&referrer=utm_source%3DIdle_Bud_Farm");
    }

    /// <summary>
    /// Handles the update popup's buttons. 0 opens the store listing and leaves the popup open, 1
    /// hides the popup, and any other value does nothing.
    /// </summary>
    public void UpdateGameNow(int index)
    {
        if (index == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.budfarm");
        }
        else if (index == 1)
        {
            popupUpdateGame.SetActive(false);
        }
    }

    /// <summary>
    /// Application.Quit is ignored when running in the editor.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Shows a Coming Soon notice with a button click and a reward sound.
    /// </summary>
    public void CommingSoon()
    {
        audioControl.OpenButtonNormal();
        uIControl.ShowNoti(uIControl.likeSpr, "Coming Soon!", 1);
        audioControl.GoldReach(2);
    }


    /// <summary>
    /// Schedules a local notification after delay t and stores its id in PlayerPrefs under key, so
    /// CancelNoti can cancel it later. A second call with the same key overwrites the stored id, so
    /// only the latest notification can be cancelled through that key.
    /// </summary>
    public void CallNoti(TimeSpan t, string txt, string key)
    {

        int id = NotificationManager.SendWithAppIcon(t, "Idle Bud Farming", txt, new UnityEngine.Color(0, 0.6f, 1), NotificationIcon.Message);
        PlayerPrefs.SetInt(key, id);


    }

    /// <summary>
    /// Cancels the notification whose id was stored under key. For a key that was never saved,
    /// GetInt returns 0 and that id is passed on.
    /// </summary>
    public void CancelNoti(string key)
    {
        NotificationManager.Cancel(PlayerPrefs.GetInt(key));
    }

    /// <summary>
    /// Opens a box: index 0 a normal box, 1 a gold box that skips the common products. One locked
    /// product is unlocked, if any is left.
    /// </summary>
    public void OpenBoxNormal(int index)
    {
        List<BaseProduct> list = listLock.FindAll(p => index == 0 || p.qualityItem > 0);
        if (list.Count == 0)
        {
            list = listLock;
        }
        if (list.Count == 0)
        {
            return;
        }
        BaseProduct product = list[UnityEngine.Random.Range(0, list.Count)];
        listLock.Remove(product);
        GetDatazigg(product.idProduct).index = 1;
        dataConfig.plant_unlock += 1;
        CountProductUnlock++;
    }

    /// <summary>
    /// Hides every popup panel and brings back the main view.
    /// </summary>
    public void CloseAllPopUp()
    {
        uIControl.settingObj.SetActive(false);
        uIControl.statsObj.SetActive(false);
        uIControl.dailyBonusObj.SetActive(false);
        uIControl.missionObj.SetActive(false);
        uIControl.seedInfo.SetActive(false);
        uIControl.resetObj.SetActive(false);
        shop.SetActive(false);
        panelSale.SetActive(false);
    }

    /// <summary>
    /// Adds amount to every running mission slot whose mission is id.
    /// </summary>
    public void CheckMission(int id, int amount)
    {
        for (int i = 0; i < dataConfig.listMission.Count; i++)
        {
            if (dataConfig.listMission[i].baseMission == id)
            {
                dataConfig.listMission[i].currentValue += amount;
            }
        }
        CheckDailyMission();
    }

    /// <summary>
    /// Gives a slot a new mission that no other slot runs, with no progress.
    /// </summary>
    public void CreateMission(int index)
    {
        List<int> free = new List<int>();
        for (int i = 0; i < baseMission.Length; i++)
        {
            if (!dataConfig.listMission.Exists(m => m.baseMission == i))
            {
                free.Add(i);
            }
        }
        dataConfig.listMission[index].baseMission = free[UnityEngine.Random.Range(0, free.Count)];
        dataConfig.listMission[index].currentValue = 0;
        uIControl.missionUI[index].Init(index);
        CheckDailyMission();
    }

    /// <summary>
    /// Drops a slot's mission: it cools down for eight hours, as after a claim.
    /// </summary>
    public void ResetMission(int index)
    {
        dataConfig.listMission[index].baseMission = 100;
        dataConfig.listMission[index].currentValue = 0;
        dataConfig.listMission[index].timeReset = WriteTimestamp(UnbiasedTime.Instance.Now().AddHours(8));
        uIControl.missionUI[index].Init(index);
        CheckDailyMission();
    }
}
