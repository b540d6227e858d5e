using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using GoSheets;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Each press counts toward the interstitial, then switches on stateGame: normal enters upgrade
    /// mode, and any other value, high included, goes through the else branch back to normal.
    /// </summary>
    public void UpGradeButton()
    {
        AdsControl.Instance.indexAds++;
        // At 35 or above showAdsthuong is called on this and every later press; this method never
        // lowers indexAds.
        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }
       
        // The high phase and the shop both hide the gameplay UI, so it is brought back before
        // either mode switch.
        if (uIControl.gameplayObj.activeInHierarchy == false)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        audioControl.OpenButtonNormal();
        if (stateGame == StateGame.normal)
        {
            // Products are moved to their upgrade view before stateGame changes; stateGame is set
            // only after the loop.
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToUpgrade();
            }
            stateGame = StateGame.upgrade;
            uIControl.imgUpgradeBt.sprite = uIControl.sprUpgradeBt[0];
            uIControl.upgradeTypeTxt.gameObject.SetActive(true);
            uIControl.animObj.Play("onUpdate");
            // The badge sprite follows stateUpgrade with the same mapping ChangeTypeUpgrade uses:
            // one to index 0, ten to 1, max to 2.
            switch (stateUpgrade)
            {
                case StateUpgrade.one:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[0];
                    break;
                case StateUpgrade.ten:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[1];
                    break;
                case StateUpgrade.max:
                    uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[2];
                    break;
            }
            // With x5Offline owned the Drone is activated whenever the mode changes, in this
            // branch and in the else branch.
            if (dataConfig.x5Offline)
            {
                Drone.gameObject.SetActive(true);
            }
            // The rain, loa and high buttons are hidden during upgrade mode; on the way back the
            // rain button needs indexTur of 6 or more, the high button 8 or more, and the loa
            // button has no gate.
            if (uIControl.btnRainObj.activeInHierarchy)
            {
                uIControl.btnRainObj.SetActive(false);
            }
            if (uIControl.btnLoaObj.activeInHierarchy)
            {
                uIControl.btnLoaObj.SetActive(false);
            }
            if (uIControl.btnHighObj.activeInHierarchy)
            {
                uIControl.btnHighObj.SetActive(false);
            }
        }
        else
        {
            if (!uIControl.btnRainObj.activeInHierarchy && dataConfig.indexTur >= 6)
            {
                uIControl.btnRainObj.SetActive(true);
            }
            if (!uIControl.btnLoaObj.activeInHierarchy)
            {
                uIControl.btnLoaObj.SetActive(true);
            }
            if (!uIControl.btnHighObj.activeInHierarchy && dataConfig.indexTur >= 8)
            {
                uIControl.btnHighObj.SetActive(true);
            }
            uIControl.animObj.Play("outUpdate");
            uIControl.upgradeTypeTxt.gameObject.SetActive(false);
            if (dataConfig.x5Offline)
            {
                Drone.gameObject.SetActive(true);
            }
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].changeToNormal();
            }
            stateGame = StateGame.normal;
            // Tutorial step 3 advances only when upgrade mode is left with Profit strictly above
            // priceUnlock[1]; e.g. with priceUnlock[1] at 400, Profit 450 starts the guide and
            // Profit 400 does not.
            if (dataConfig.indexTur == 3 && Profit > priceUnlock[1])
            {
                audioControl.misionSource.Play();
                uIControl.animNV1.Play("in");

                uIControl.txtTut.text = "Now keep on harvest and advance to your next crop.";
                // The callback runs when the tutorial button placed at positionGround[1] is
                // pressed: it unlocks product 1, adds 500 gold, starts the coin effect, moves
                // indexTur to 4 and posts the next mission.
                uIControl.buttonTur.Init(positionGround[1], () =>
                {
                    uIControl.txtTut.text = "Oh! You have just compieted your quest and received 500 gold should be easy to get 1000 gold now!";
                    productControl[1].OnClickLock();
                    //Tăng 500 vàng
                    listGroundData.profit = Profit + 500;
                    uIControl.ProfitTxt.text = GetTextUnit(Profit + 500);
                    uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 500);
                    StartCoroutine(runInitCoin());
                    dataConfig.indexTur = 4;
                    uIControl.animNV1.Play("out");
                    uIControl.missionTxt.text = "Collect 1000 Gold. Remember to Upgrade!      Reward : 1000 gold!";
                    uIControl.txtMissionAnim.Play();
                    StartCoroutine(hideGameObject(uIControl.animNV1));
                });
            }
            uIControl.imgUpgradeBt.sprite = uIControl.sprUpgradeBt[1];
        }
    }
    /// <summary>
    /// The whole high-phase setup sits in the callback handed to showAdsRewarded, so nothing
    /// changes here until AdsControl invokes it; the trailing 1 is passed through as is.
    /// </summary>
    public void ChangeToHigh()
    {
        AdsControl.Instance.showAdsRewarded(()=>
        {
            CloseAllPopUp();
            phaogiay.Play();
            // totalProfitHigh is zeroed so the payout in OutEndHigh counts only what gathers from
            // this point on.
            totalProfitHigh = 0;
            CheckMission(3, 1);
            ShowAds = false;
            // With SunRain100 owned, each high phase also adds one to CountFreeBox.
            if (dataConfig.SunRain100)
            {
                CountFreeBox++;
            }
            audioControl.OpenParty();
            if (uIControl.obj.activeInHierarchy)
            {
                uIControl.obj.SetActive(false);
            }
            if (uIControl.gameplayObj.activeInHierarchy)
            {
                uIControl.gameplayObj.SetActive(false);
            }

            // Product animations are switched on and each product enters its high view; the
            // background turns gray and the camera moves from y 1 and size 4.7 to y 0.67 and size
            // 4.55 over 0.3 s, which OutHigh reverses.
            ChangeActiveAnimationProduct(true);
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].ChangeToHigh();
            }
            bgRender.color = gray;
            LeanTween.move(Camera.main.gameObject, new Vector3(0, 0.67f, -10), 0.3f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.value(gameObject, SetSizeCam, 4.7f, 4.55f, 0.3f).setEase(LeanTweenType.easeOutQuad);
            // The label starts at "20s" to match the twenty one-second steps of OutHigh.
            uIControl.txtTimeHigh.transform.parent.gameObject.SetActive(true);
            uIControl.txtTimeHigh.text = "20s";
            stateGame = StateGame.high;
            denTran.active = true;
            denHighObj.SetActive(true);
            // Started by its name string, which in Unity also lets it be stopped by that same
            // string.
            StartCoroutine("OutHigh");
        },1);
    }
    /// <summary>
    /// LeanTween.value callback that applies each interpolated value to the main camera's
    /// orthographic size.
    /// </summary>
    void SetSizeCam(float v)
    {
        Camera.main.orthographicSize = v;
    }
    /// <summary>
    /// Counts down twenty one-second steps, showing "19 s" down to "0 s", then restores the normal
    /// view and opens the results popup; MoveCountHigh then animates the payout and calls
    /// OutEndHigh.
    /// </summary>
    IEnumerator OutHigh()
    {
        int secondsLeft = 20;
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(1);
            secondsLeft--;
            uIControl.txtTimeHigh.text = secondsLeft + " s";
        }
        phaogiay.Play();
        //Tắt hiệu ứng nhà
        denHighObj.SetActive(false);
        // stateGame is back to normal before the camera and products are restored, so the phase
        // ends as soon as the last second passes.
        stateGame = StateGame.normal;
        bgRender.color = Color.white;
        LeanTween.move(Camera.main.gameObject, new Vector3(0, 1, -10), 0.3f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.value(this.gameObject, SetSizeCam, 4.55f, 4.7f, 0.3f).setEase(LeanTweenType.easeOutQuad);
        uIControl.txtTimeHigh.transform.parent.gameObject.SetActive(false);

        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].changeToNormal();
        }
        ChangeActiveAnimationProduct(false);
        if (uIControl.obj.activeInHierarchy == false)
        {
            uIControl.obj.SetActive(true);
        }
        if (uIControl.gameplayObj.activeInHierarchy == false)
        {
            uIControl.gameplayObj.SetActive(true);
        }
        denTran.active = false;
        // The results label starts at "0" and MoveCountHigh counts it up from there.
        uIControl.endHighObj.gameObject.SetActive(true);
        uIControl.txtEndHigh.text = "0";
        StartCoroutine("MoveCountHigh");
    }
    /// <summary>
    /// Pays out the high phase: totalProfitHigh times scaleSun goes into Profit, ProfitTotal and
    /// profitEarn. A scaleSun of 0 is treated as unset and becomes 2, so totalProfitHigh 300 pays
    /// 600, or 1200 when scaleSun is 4.
    /// </summary>
    public void OutEndHigh()
    {
        phaogiay.Stop();
        if(dataConfig.scaleSun == 0)
        {
            dataConfig.scaleSun = 2;
        }
        Profit += totalProfitHigh * dataConfig.scaleSun;
        ProfitTotal += totalProfitHigh * dataConfig.scaleSun;
        dataConfig.profitEarn += totalProfitHigh * dataConfig.scaleSun;
        // Restores product animations and the gameplay panels hidden while the results popup was
        // shown.
        ChangeActiveAnimationProduct(true);
        uIControl.endHighObj.Play("popuoout");
        uIControl.gameplayObj.SetActive(true);
        uIControl.obj.SetActive(true);
        audioControl.CloseBg();
    }
    /// <summary>
    /// Counts the label up over 30 fixed-update steps, adding one thirtieth of the payout each
    /// time, then writes the exact total so the last label matches the payout even if the steps do
    /// not add up to it; e.g. 300 with scaleSun 2 shows 20, 40 and so on up to 600. It then waits
    /// 1.5 s and pays out.
    /// </summary>
    IEnumerator MoveCountHigh()
    {
        double shownProfit = 0;
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForFixedUpdate();
            shownProfit += totalProfitHigh*dataConfig.scaleSun / 30;
            uIControl.txtEndHigh.text = GetTextUnit(shownProfit);
        }
        uIControl.txtEndHigh.text = GetTextUnit(totalProfitHigh * dataConfig.scaleSun);
        yield return new WaitForSeconds(1.5f);
        OutEndHigh();
    }
    /// <summary>
    /// Toggles the high-phase offer popup. When the obj panel is visible it is hidden with popups
    /// closed and animations off; otherwise obj and the gameplay UI come back. The sound depends on
    /// whether highObj was hidden before the toggle, and the text says 4x only when scaleSun is
    /// exactly 4, otherwise 2x.
    /// </summary>
    public void CallToHigh()
    {
        if (uIControl.obj.activeInHierarchy)
        {
            CloseAllPopUp();
            ChangeActiveAnimationProduct(false);
            uIControl.obj.SetActive(false);
        }
        else
        {
            if (uIControl.gameplayObj.activeInHierarchy == false)
            {
                uIControl.gameplayObj.SetActive(true);
            }
            ChangeActiveAnimationProduct(true);
            uIControl.obj.SetActive(true);
        }
        if (uIControl.highObj.activeSelf == false)
        {
            audioControl.OpenButtonNormal();
            audioControl.OpenPopUpParty();
        }
        else
        {
            audioControl.OpenButtonBack();
        }
        if (dataConfig.scaleSun != 4)
        {
            uIControl.txtHigh.text = "View a short ad. Get 2x Profits! And 500% box drop rate !";
        }
        else
        {
            uIControl.txtHigh.text = "View a short ad. Get 4x Profits! And 500% box drop rate !";
        }
        // highObj ends in the opposite of its current hierarchy state.
        uIControl.highObj.SetActive(!uIControl.highObj.activeInHierarchy);
    }
    /// <summary>
    /// Cycles the step one, ten, max, back to one, updates the badge to match, then has each
    /// product refresh for the new step.
    /// </summary>
    public void ChangeTypeUpgrade()
    {
        switch (stateUpgrade)
        {
            case StateUpgrade.one:
                stateUpgrade = StateUpgrade.ten;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[1];
                break;
            case StateUpgrade.ten:
                stateUpgrade = StateUpgrade.max;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[2];
                break;
            case StateUpgrade.max:
                stateUpgrade = StateUpgrade.one;
                uIControl.upgradeTypeTxt.sprite = uIControl.upgradeTypeSpr[0];
                break;
        }
        audioControl.OpenButtonNormal();
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].ChangeTypeUpgrade();
        }
    }
    /// <summary>
    /// Only requests the x5profits purchase and logs the tab click; the grant itself lives in
    /// CallBackBuyCowx5.
    /// </summary>
    public void BuyCowx5()
    {
        IapControl.Instance.BuyProductID("x5profits", null);
        LogEventClickTabItem("super_Eagle_eye");
        audioControl.OpenButtonNormal();
    }
    /// <summary>
    /// Marks x5Offline and refreshes slot 3 of the home shop. When x2Seed and x5Offline are both
    /// set the slot is refilled every time; otherwise Random.Range(0, 3) yields 0, 1 or 2 and only
    /// 0, a one-in-three chance, refills it.
    /// </summary>
    public void CallBackBuyCowx5()
    {
        dataConfig.x5Offline = true;
        if (dataConfig.x2Seed && dataConfig.x5Offline)
        {
            itemShopNormal[3].gameObject.SetActive(true);
            // Random.Range(1, Length) leaves out index 0 and the upper bound, so with 4 paid items
            // only indexes 1 to 3 can be offered.
            itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
        }
        else
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
            }
            else
            {
                if (!dataConfig.x2Seed && !dataConfig.x5Offline)
                {
                    itemShopNormal[3].gameObject.SetActive(false);
                }
            }
        }
        // The bin and boost panel is reopened so its buttons reflect the new purchase.
        OpenCowShop();
    }
    /// <summary>
    /// An unlockDecoration of 0 on trash3 means the bin is not owned, so a purchase is requested
    /// with buyTrashInShop raised first; any other value selects the bin directly through
    /// CallBuyGreenTrash.
    /// </summary>
    public void BuyGreenTrash()
    {
        if (GetBaseDecoration("trash3").unlockDecoration == 0)
        {
            buyTrashInShop = true;
            IapControl.Instance.BuyProductID("greentrash", null);
            LogEventClickTabItem("green_trash");
        }
        else
        {
            CallBuyGreenTrash();
        }
        audioControl.OpenButtonNormal();
    }
    public void BuySuperTrash()
    {
        if(GetBaseDecoration("trash2").unlockDecoration == 0)
        {
            buyTrashInShop = true;
            IapControl.Instance.BuyProductID("supertrash", null);
            LogEventClickTabItem("super_trash");
        }
        else
        {
            CallBuySupperTrash();
        }
        audioControl.OpenButtonNormal();
    }
    /// <summary>
    /// Selects the trash3 bin: it becomes 2, trash2 drops from 2 to 1 if it held the selection,
    /// trash1 is set to 1, and the "trash" PlayerPrefs key becomes 2, the index clickthungRac and
    /// the hold methods use on ThungRac.
    /// </summary>
    public void CallBuyGreenTrash()
    {
        GetBaseDecoration("trash3").unlockDecoration = 2;
        if(GetBaseDecoration("trash2").unlockDecoration == 2)
        {
            GetBaseDecoration("trash2").unlockDecoration = 1;
            uIControl.txtSupperTrash.text = "Select";
        }
        GetBaseDecoration("trash1").unlockDecoration = 1;
        uIControl.txtGreenTrash.text = "Selected";

        PlayerPrefs.SetInt("trash", 2);

        // A stored time at or before the unbiased clock's current time plays "Idle"; a time still
        // ahead plays "Idle ko rac".
        TimeSpan timeSpan = ReadTimestamp(dataConfig.timeThungRac) - UnbiasedTime.Instance.Now();
        if (timeSpan.TotalSeconds <= 0)
        {
            ThungRac[GetBaseDecoration("trash3").index].anim.Play("Idle");
        }
        else
        {
            ThungRac[GetBaseDecoration("trash3").index].anim.Play("Idle ko rac");
        }

        ThungRac[GetBaseDecoration("trash3").index].anim.SetInteger("type", 1);

        // Only the chosen bin stays active; every other ThungRac entry is deactivated so one bin
        // shows at a time.
        for (int i = 0; i < ThungRac.Length; i++)
        {
            if (i != GetBaseDecoration("trash3").index)
            {
                ThungRac[i].gameObject.SetActive(false);
            }
            else
            {
                ThungRac[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same selection as CallBuyGreenTrash with trash2 and trash3 swapped and 1 stored as the
    /// "trash" index.
    /// </summary>
    public void CallBuySupperTrash()
    {
        GetBaseDecoration("trash2").unlockDecoration = 2;
        if (GetBaseDecoration("trash3").unlockDecoration == 2)
        {
            GetBaseDecoration("trash3").unlockDecoration = 1;
            uIControl.txtGreenTrash.text = "Select";
        }
        GetBaseDecoration("trash1").unlockDecoration = 1;
        uIControl.txtSupperTrash.text = "Selected";

        PlayerPrefs.SetInt("trash", 1);

        TimeSpan timeSpan = ReadTimestamp(dataConfig.timeThungRac) - UnbiasedTime.Instance.Now();
        if (timeSpan.TotalSeconds <= 0)
        {
            ThungRac[GetBaseDecoration("trash2").index].anim.Play("Idle");
        }
        else
        {
            ThungRac[GetBaseDecoration("trash2").index].anim.Play("Idle ko rac");
        }


        ThungRac[GetBaseDecoration("trash2").index].anim.SetInteger("type", 1);

        for (int i = 0; i < ThungRac.Length; i++)
        {
            if (i != GetBaseDecoration("trash2").index)
            {
                ThungRac[i].gameObject.SetActive(false);
            }
            else
            {
                ThungRac[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Forwards a click to the bin at the saved "trash" index; if the key was never set, GetInt
    /// returns 0 and ThungRac[0] is used.
    /// </summary>
    public void clickthungRac()
    {
        ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
    }
    /// <summary>
    /// Adds Time.deltaTime on each call, so hold time builds up only while it is called once per
    /// frame during the press; e.g. at 60 fps, 120 calls give about 2 s and a fill of 0.5, and past
    /// 4 s the bar is full and clickUpThungRac clicks the bin.
    /// </summary>
    public void holdThungRac()
    {
        if (ThungRac[PlayerPrefs.GetInt("trash")].gameObject.activeInHierarchy == true)
        {
            // While the bin's timer label is visible the press acts as an immediate click and the
            // hold bar is skipped.
            if (uIControl.timeThungRactxt.gameObject.activeInHierarchy == true)
            {
                ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
                return;
            }
            timeholdRac = timeholdRac + Time.deltaTime;
            uIControl.loadingThungRac.transform.parent.gameObject.SetActive(true);
            if (timeholdRac <= 4)
            {
                uIControl.loadingThungRac.fillAmount = timeholdRac / 4;
                return;
            }
            uIControl.loadingThungRac.fillAmount = 1;
            clickUpThungRac();
        }
    }
    /// <summary>
    /// Handles both release and the 4-second completion: the bar is hidden, a hold past 4 s resets
    /// the timer and clicks the bin, and a shorter one resets the timer and opens the bin shop
    /// panel.
    /// </summary>
    public void clickUpThungRac()
    {
        if (ThungRac[PlayerPrefs.GetInt("trash")].gameObject.activeInHierarchy == true)
        {
            uIControl.loadingThungRac.transform.parent.gameObject.SetActive(false);
            if (timeholdRac > 4)
            {
                timeholdRac = 0;
                ThungRac[PlayerPrefs.GetInt("trash")].OnClick();
               
                return;
            }
            timeholdRac = 0;
            panelShopTrash.SetActive(true);
        }
    }
    /// <summary>
    /// Only requests the x2seed purchase; CallBackBuyCowx2 sets x2Seed and refreshes slot 3 with
    /// the same rules as CallBackBuyCowx5.
    /// </summary>
    public void BuyCowx2()
    {
        IapControl.Instance.BuyProductID("x2seed", null);
        audioControl.OpenButtonNormal();
    }
    public void CallBackBuyCowx2()
    {
        dataConfig.x2Seed = true;
        if (dataConfig.x2Seed && dataConfig.x5Offline) {
            itemShopNormal[3].gameObject.SetActive(true);
            itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
        }
        else {
            if (UnityEngine.Random.Range(0, 3) == 0) {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
            }
            else {
                if (!dataConfig.x2Seed && !dataConfig.x5Offline) {
                    itemShopNormal[3].gameObject.SetActive(false);
                }
            }
        }
        OpenCowShop();
    }
    /// <summary>
    /// Acts as a toggle. With the shop open, index 1 switches to the paid tab and any other index
    /// closes the shop and restores the gameplay UI; with it closed, it counts toward the
    /// interstitial, refreshes the featured offers, opens the home tab, and for index 1 goes
    /// straight on to the gem tab.
    /// </summary>
    public void OpenShop(int index)
    {
        if (shop.activeInHierarchy)
        {
            audioControl.OpenButtonBack();
            if(index == 1)
            {
                OpenIapShop();
                uIControl.toggleGem.isOn = true;
            }
            else
            {
                shop.SetActive(false);
                uIControl.obj.SetActive(true);
                ChangeActiveAnimationProduct(true);
                uIControl.gameplayObj.SetActive(true);
            }
        }
        else
        {
            //show quảng cáo
            AdsControl.Instance.indexAds++;
            if (AdsControl.Instance.indexAds >= 35)
            {
                AdsControl.Instance.showAdsthuong();
            }
            audioControl.OpenButtonNormal();
            audioControl.Discover(0);
            if(index == 1)
            {
                CloseAllPopUp();
            }
            else
            {
                // For the home tab the red upgrade marker is cleared, and the first gold and seed
                // upgrades are stored in checkUpgradeGold and checkUpgradeSeed only when Profit or
                // Seed covers their price, keeping the old values otherwise.
                if (uIControl.redCheckUpgrade.activeSelf)
                {
                    uIControl.redCheckUpgrade.SetActive(false);
                }
                if (Profit >= listGroundData.structItemList[0].price)
                {
                    checkUpgradeGold = listGroundData.structItemList[0];
                }
                if (Seed >= listGroundData.itemSeedList[0].price)
                {
                    checkUpgradeSeed = listGroundData.itemSeedList[0];
                }
                CheckMission(5, 1);
            }
           
            shop.SetActive(true);
            ChangeActiveAnimationProduct(false);
            shopItem.SetActive(false);
            shopItemNormal.SetActive(true);
            shopCow.gameObject.SetActive(false);
            uIControl.obj.SetActive(false);
            uIControl.togleHome.isOn = true;
            uIControl.gameplayObj.SetActive(false);
            // Each social button is shown only while its PlayerPrefs flag is still 0, the default
            // for a key that was never written.
            if (PlayerPrefs.GetInt("shareFB",0) == 0)
            {
                btnShareFB.SetActive(true);
            }
            else
            {
                btnShareFB.SetActive(false);
            }

            if (PlayerPrefs.GetInt("subYoutube", 0) == 0)
            {
                btnYoutube.SetActive(true);
            }
            else
            {
                btnYoutube.SetActive(false);
            }


            if (PlayerPrefs.GetInt("likeFB", 0) == 0)
            {
                btnLikeFB.SetActive(true);
            }
            else
            {
                // Once the like reward is taken, its parent is moved to sibling index 5 in its
                // layout before the button hides.
                btnLikePar.transform.SetSiblingIndex(5);

                btnLikeFB.SetActive(false);
            }

            // The first gold upgrade's idItem picks its item definition: ids 0 to 4 map to fixed
            // items and any higher id indexes baseItemScale1Profit at idItem - 5, e.g. id 7 uses
            // baseItemScale1Profit[2].
            switch (listGroundData.structItemList[0].idItem)
            {
                case 0:
                    itemShopNormal[0].Init(0, baseItemAuto, BaseItem.State.gold);
                    break;
                case 1:
                    itemShopNormal[0].Init(0, baseItemCutAllTime, BaseItem.State.gold);
                    break;
                case 2:
                    itemShopNormal[0].Init(0, baseItemPowerSeed, BaseItem.State.gold);
                    break;
                case 3:
                    itemShopNormal[0].Init(0, baseItemSaleUpgrade, BaseItem.State.gold);
                    break;
                case 4:
                    itemShopNormal[0].Init(0, baseItemScaleAllProfit, BaseItem.State.gold);
                    break;
                default:
                    itemShopNormal[0].Init(0, baseItemScale1Profit[listGroundData.structItemList[0].idItem - 5], BaseItem.State.gold);
                    break;
            }

            // Seed ids 2, 14, 15 and 25 map to fixed items; any other id indexes baseupgradeProfit
            // at idItem - 16, e.g. id 18 uses baseupgradeProfit[2].
            switch (listGroundData.itemSeedList[0].idItem)
            {
                case 15:
                    itemShopNormal[1].Init(0, baseScaleAllProfitsSeed, BaseItem.State.seed);
                    break;
                case 2:
                    itemShopNormal[1].Init(0, basePowerSeedSeed, BaseItem.State.seed);
                    break;
                case 25:
                    itemShopNormal[1].Init(0, baseSaleUpgradeSeed, BaseItem.State.seed);
                    break;
                case 14:
                    itemShopNormal[1].Init(0, basex31Profits, BaseItem.State.seed);
                    break;
                default:
                    itemShopNormal[1].Init(0, baseupgradeProfit[listGroundData.itemSeedList[0].idItem - 16], BaseItem.State.seed);
                    break;
            }
            // Slot 2 shows a random gem pack from index 1 onward, and slot 3 a random paid item
            // drawn the same way.
            itemShopNormal[2].Init(baseItemGem[UnityEngine.Random.Range(1, baseItemGem.Length)], BaseItem.State.gem);
            if (dataConfig.x2Seed && dataConfig.x5Offline)
            {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
            }
            else
            {
                itemShopNormal[3].gameObject.SetActive(true);
                itemShopNormal[3].Init(baseItemIap[UnityEngine.Random.Range(1, baseItemIap.Length)], BaseItem.State.iap);
            }
            if (index == 1)
            {
                OpenGemShop();
                uIControl.toggleGem.isOn = true;
            }
        }
    }
    /// <summary>
    /// Home tab of an open shop: repeats the marker reset and featured gold and seed slots from
    /// OpenShop, without the ad counter or the gem and paid slots.
    /// </summary>
    public void OpenShopNprmal()
    {
        shopItem.SetActive(false);
        shopItemNormal.SetActive(true);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }
        if (Profit >= listGroundData.structItemList[0].price)
        {
            checkUpgradeGold = listGroundData.structItemList[0];
        }
        if (Seed >= listGroundData.itemSeedList[0].price)
        {
            checkUpgradeSeed = listGroundData.itemSeedList[0];
        }
        switch (listGroundData.structItemList[0].idItem)
        {
            case 0:
                itemShopNormal[0].Init(0, baseItemAuto, BaseItem.State.gold);
                break;
            case 1:
                itemShopNormal[0].Init(0, baseItemCutAllTime, BaseItem.State.gold);
                break;
            case 2:
                itemShopNormal[0].Init(0, baseItemPowerSeed, BaseItem.State.gold);
                break;
            case 3:
                itemShopNormal[0].Init(0, baseItemSaleUpgrade, BaseItem.State.gold);
                break;
            case 4:
                itemShopNormal[0].Init(0, baseItemScaleAllProfit, BaseItem.State.gold);
                break;
            default:
                itemShopNormal[0].Init(0, baseItemScale1Profit[listGroundData.structItemList[0].idItem - 5], BaseItem.State.gold);
                break;
        }

        switch (listGroundData.itemSeedList[0].idItem)
        {
            case 15:
                itemShopNormal[1].Init(0, baseScaleAllProfitsSeed, BaseItem.State.seed);
                break;
            case 2:
                itemShopNormal[1].Init(0, basePowerSeedSeed, BaseItem.State.seed);
                break;
            case 25:
                itemShopNormal[1].Init(0, baseSaleUpgradeSeed, BaseItem.State.seed);
                break;
            case 14:
                itemShopNormal[1].Init(0, basex31Profits, BaseItem.State.seed);
                break;
            default:
                itemShopNormal[1].Init(0, baseupgradeProfit[listGroundData.itemSeedList[0].idItem - 16], BaseItem.State.seed);
                break;
        }
    }
    /// <summary>
    /// Lists gold upgrades, one card per itemShopItems slot, reading structItemList at the same
    /// index, so structItemList needs at least as many entries as there are cards.
    /// </summary>
    public void OpenShopGold()
    {
        shopItem.SetActive(true);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        // The scroll width is 380 per card plus 25 for each gap, both ends included; 6 cards give
        // 6*380 + 7*25 = 2455.
        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itemShopItems.Length * 380 + (itemShopItems.Length + 1) * 25);
        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }
        if (Profit >= listGroundData.structItemList[0].price)
        {
            checkUpgradeGold = listGroundData.structItemList[0];
        }
        if (Seed >= listGroundData.itemSeedList[0].price)
        {
            checkUpgradeSeed = listGroundData.itemSeedList[0];
        }

        for (int i = 0; i < itemShopItems.Length; i++)
        {
            // Cards hidden by the gem or paid tabs are reactivated before being filled.
            if (itemShopItems[i].gameObject.activeInHierarchy == false)
            {
                itemShopItems[i].gameObject.SetActive(true);
            }
            switch (listGroundData.structItemList[i].idItem)
            {
                case 0:
                    itemShopItems[i].Init(i, baseItemAuto, BaseItem.State.gold);
                    break;
                case 1:
                    itemShopItems[i].Init(i, baseItemCutAllTime, BaseItem.State.gold);
                    break;
                case 2:
                    itemShopItems[i].Init(i, baseItemPowerSeed, BaseItem.State.gold);
                    break;
                case 3:
                    itemShopItems[i].Init(i, baseItemSaleUpgrade, BaseItem.State.gold);
                    break;
                case 4:
                    itemShopItems[i].Init(i, baseItemScaleAllProfit, BaseItem.State.gold);
                    break;
                default:
                    itemShopItems[i].Init(i, baseItemScale1Profit[listGroundData.structItemList[i].idItem - 5], BaseItem.State.gold);
                    break;
            }
        }
    }
    /// <summary>
    /// Seed counterpart of OpenShopGold, reading itemSeedList with the same id mapping as the
    /// featured seed slot; itemSeedList needs at least as many entries as there are cards.
    /// </summary>
    public void OpenShopSeed()
    {
        shopItem.SetActive(true);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itemShopItems.Length * 380 + (itemShopItems.Length + 1) * 25);
        if (uIControl.redCheckUpgrade.activeSelf)
        {
            uIControl.redCheckUpgrade.SetActive(false);
        }
        if (Profit >= listGroundData.structItemList[0].price)
        {
            checkUpgradeGold = listGroundData.structItemList[0];
        }
        if (Seed >= listGroundData.itemSeedList[0].price)
        {
            checkUpgradeSeed = listGroundData.itemSeedList[0];
        }
        for (int i = 0; i < itemShopItems.Length; i++)
        {
            if (itemShopItems[i].gameObject.activeInHierarchy == false)
            {
                itemShopItems[i].gameObject.SetActive(true);
            }
            switch (listGroundData.itemSeedList[i].idItem)
            {
                case 15:
                    itemShopItems[i].Init(i, baseScaleAllProfitsSeed, BaseItem.State.seed);
                    break;
                case 2:
                    itemShopItems[i].Init(i, basePowerSeedSeed, BaseItem.State.seed);
                    break;
                case 25:
                    itemShopItems[i].Init(i, baseSaleUpgradeSeed, BaseItem.State.seed);
                    break;
                case 14:
                    itemShopItems[i].Init(i, basex31Profits, BaseItem.State.seed);
                    break;
                default:
                    itemShopItems[i].Init(i, baseupgradeProfit[listGroundData.itemSeedList[i].idItem - 16], BaseItem.State.seed);
                    break;
            }
        }
    }
    /// <summary>
    /// Counts toward the interstitial, then shows one card per gem pack, index 0 included unlike
    /// the random featured slot; itemShopItems needs at least baseItemGem.Length cards.
    /// </summary>
    public void OpenGemShop()
    {
        //show quảng cáo
        AdsControl.Instance.indexAds++;
        if (AdsControl.Instance.indexAds >= 35)
        {
            AdsControl.Instance.showAdsthuong();
        }
        shopItem.SetActive(true);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(false);
        audioControl.OpenButtonNormal();
        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, baseItemGem.Length * 380 + (baseItemGem.Length + 1) * 25);

        for (int i = 0; i < baseItemGem.Length; i++)
        {
            itemShopItems[i].Init(baseItemGem[i], BaseItem.State.gem);
        }
        // Cards past the gem count are hidden so entries from an earlier tab don't stay on screen.
        for (int i = baseItemGem.Length; i < itemShopItems.Length; i++)
        {
            if (itemShopItems[i].gameObject.activeInHierarchy)
            {
                itemShopItems[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same layout as OpenGemShop for the paid items, without the ad counter; itemShopItems needs
    /// at least baseItemIap.Length cards.
    /// </summary>
    public void OpenIapShop()
    {
        shopItem.SetActive(true);
        shopCow.SetActive(false);
        shopItemNormal.SetActive(false);
        audioControl.OpenButtonNormal();
        uIControl.rectCotent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, baseItemIap.Length * 380 + (baseItemIap.Length + 1) * 25);
        for (int i = 0; i < baseItemIap.Length; i++)
        {
            itemShopItems[i].Init(baseItemIap[i], BaseItem.State.iap);
        }
        for (int i = baseItemIap.Length; i < itemShopItems.Length; i++)
        {
            if (itemShopItems[i].gameObject.activeInHierarchy)
            {
                itemShopItems[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the bin and boost panel. The bin buttons read UnlockTrash2 and UnlockTrash3 from
    /// PlayerPrefs: 0 shows a price, 1 "Select" and 2 "Selected", and any other value leaves the
    /// earlier label in place.
    /// </summary>
    public void OpenCowShop()
    {
        shopItem.SetActive(false);
        shopCow.SetActive(false);
        shopItemNormal.SetActive(false);
        shopCow.SetActive(true);
        audioControl.OpenButtonNormal();
        if(PlayerPrefs.GetInt("UnlockTrash2") == 0)
        {
            uIControl.txtGreenTrash.text = "$3.99";
        }
        else
        {
            if (PlayerPrefs.GetInt("UnlockTrash2") == 1)
            {
                uIControl.txtGreenTrash.text = "Select";
            }
            else
            {
                if (PlayerPrefs.GetInt("UnlockTrash2") == 2)
                {
                    uIControl.txtGreenTrash.text = "Selected";
                }
            }
        }
        if (PlayerPrefs.GetInt("UnlockTrash3") == 0)
        {
            uIControl.txtSupperTrash.text = "$4.99";
        }
        else
        {
            if (PlayerPrefs.GetInt("UnlockTrash3") == 1)
            {
                uIControl.txtSupperTrash.text = "Select";
            }
            else
            {
                if (PlayerPrefs.GetInt("UnlockTrash3") == 2)
                {
                    uIControl.txtSupperTrash.text = "Selected";
                }
            }
        }
        // With x5Offline owned, cowNull replaces the cowX5 purchase button; without it, cowX5 is
        // shown and cowNull hidden.
        if (dataConfig.x5Offline)
        {
            cowNull.SetActive(true);
            cowX5.SetActive(false);
        }
        else
        {
            if(dataConfig.x5Offline == false)
            {
                cowNull.SetActive(false);
                cowX5.SetActive(true);
            }
            else
            {
                if (dataConfig.x5Offline)
                {
                    cowNull.SetActive(false);
                    cowX5.SetActive(false);
                }
                else
                {
                    cowNull.SetActive(false);
                    cowX5.SetActive(true);
                }
            }
        }
    }
}
