using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GoSheets;
using Facebook.Unity;
using UnityEngine.SceneManagement;
#if UNITY_IOS
using Unity.Notifications.iOS;
#endif
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing;
public partial class GameManager : MonoBehaviour
{
    private void Start()
    {
        double secondsOffline = 0;
        if (dataConfig.indexTur > 5)
        {
            ThungRac[PlayerPrefs.GetInt("trash")].gameObject.SetActive(true);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Seed = Seed;
        PowerSeedBonus = PowerSeedBonus;

        if (listGroundData.lastTime != string.Empty)
        {
            TimeSpan offlineTime = UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(listGroundData.lastTime));

            if (offlineTime.TotalSeconds < 6)
            {
                secondsOffline = 0;
            }
            else if (offlineTime.TotalHours > 8)
            {
                secondsOffline = 28800;
            }
            else
            {
                secondsOffline = offlineTime.TotalSeconds;
            }
        }

        if (dataConfig.timeClound != string.Empty)
        {
            TimeSpan countCloud = ReadTimestamp(dataConfig.timeClound).Subtract(UnbiasedTime.Instance.Now());
            if (countCloud.TotalSeconds > 1)
            {
                timeCountCloud = countCloud;
                uIControl.rainCountObj.SetActive(true);
                uIControl.rainCountObjOnAsk.SetActive(true);
                if (dataConfig.scaleCloud == 0)
                {
                    dataConfig.scaleCloud = 2;
                }
                scaleCloud = dataConfig.scaleCloud;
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
                maybom.active = true;
                voiPhunNuoc.active = true;
            }
            else
            {
                timeCountCloud = TimeSpan.Zero;
                uIControl.rainCountObj.SetActive(false);
                uIControl.rainCountObjOnAsk.SetActive(false);
                maybom.active = false;
                scaleCloud = 1d;
                voiPhunNuoc.active = false;
            }
        }
        if (dataConfig.timeLoa != string.Empty)
        {
            TimeSpan countLoa = ReadTimestamp(dataConfig.timeLoa).Subtract(UnbiasedTime.Instance.Now());
            if (countLoa.TotalSeconds > 1)
            {
                timeCountLoa = countLoa;
                uIControl.loaCountObj.SetActive(true);
                uIControl.loaCountObjAsk.SetActive(true);
                if (dataConfig.scaleLoa == 0)
                {
                    dataConfig.scaleLoa = 2;
                }
                scaleLoa = dataConfig.scaleLoa;
                loaTivi.loaBat = true;
                if (dataConfig.scaleLoa != 4)
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                }
                else
                {
                    uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                }
                uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                StartCoroutine("CountDownLoa");
            }
            else
            {
                timeCountLoa = TimeSpan.Zero;
                uIControl.loaCountObj.SetActive(false);
                uIControl.loaCountObjAsk.SetActive(false);
                loaTivi.loaBat = false;
                scaleLoa = 1d;
            }
        }
        if (dataConfig.timeRainBow != string.Empty)
        {
            TimeSpan countRainbow = ReadTimestamp(dataConfig.timeRainBow).Subtract(UnbiasedTime.Instance.Now());
            if (countRainbow.TotalSeconds > 1)
            {
                timeCountRainBow = countRainbow;
                uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
                StartCoroutine("CountDownRainBow");
                if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                {
                    uIControl.txtTimeRainBow.gameObject.SetActive(true);
                }
                scaleRainbow = 3d;
                rainbowObj.SetActive(true);
            }
            else
            {
                timeCountRainBow = TimeSpan.Zero;
                if (uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                {
                    uIControl.txtTimeRainBow.gameObject.SetActive(false);
                }
                uIControl.txtTimeRainBow.gameObject.SetActive(false);
                scaleRainbow = 1d;
                rainbowObj.SetActive(false);
            }
        }
        if (dataConfig.timeThungRac != string.Empty)
        {
            TimeSpan countThungRac = ReadTimestamp(dataConfig.timeThungRac).Subtract(UnbiasedTime.Instance.Now());
            if (countThungRac.TotalSeconds > 1)
            {
                timeCountThungRac = countThungRac;
                uIControl.timeThungRactxt.gameObject.SetActive(true);
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle ko rac");
                ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" + timeCountThungRac.Minutes.ToString("00") + ":" + timeCountThungRac.Seconds.ToString("00");
                StartCoroutine("CountDownThungRac");
            }
            else
            {
                timeCountThungRac = TimeSpan.Zero;
                uIControl.timeThungRactxt.gameObject.SetActive(false);
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle");
                ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
            }
          
        }
        if (uIControl.btnRainObj.activeSelf)
        {
            if (dataConfig.indexTur < 6)
            {
                uIControl.btnRainObj.SetActive(false);
                uIControl.btnLoaObj.SetActive(false);
            }
                
        }
        if (uIControl.btnHighObj.activeSelf)
        {
            if (dataConfig.indexTur < 8)
            {
                uIControl.btnHighObj.SetActive(false);
            }
          
        }

        StartCoroutine("CountTimeOnline");

        if (!isReset)
        {
            double totalProfitOffline = 0;

            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                if (listGroundData.data[i].levelProduct > 0)
                {
                    totalProfitOffline += productControl[i].Init(listGroundData.data[i].idProduct, secondsOffline*(dataConfig.x5Offline?5:1));
                }
                else
                {
                    productControl[i].Init(i);
                }
                productControl[i].transform.position = positionGround[i].position;
            }

            if (totalProfitOffline > 0)
            {
                uIControl.gameplayObj.SetActive(false);
                uIControl.obj.SetActive(false);
                CloseAllPopUp();

                getOffline.Init(totalProfitOffline);
                dataConfig.timeOffline += totalProfitOffline;
                listGroundData.timeOffline += totalProfitOffline;
                dataConfig.countStartTime += 1;
                listGroundData.timeOpen += 1;
                LogEventOpenGame();

                switch (dataConfig.indexTur)
                {
                    case 0:
                        uIControl.uiGem.SetActive(false);
                        uIControl.uiZigg.SetActive(false);
                        uIControl.uiProfitPerSecond.SetActive(false);
                        uIControl.uiSeed.SetActive(false);
                        uIControl.btnUpgrade.SetActive(false);
                        uIControl.btnBox.SetActive(false);
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(false);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.missionImg.sprite = uIControl.missionIcon[0];
                        uIControl.animNV1.Play("in");

                        uIControl.txtTut.text = "Hi Boss! I'm Lora.Let's plant your first crop.";
                        uIControl.missionImg.SetNativeSize();
                        uIControl.missionTxt.text = "Plant a California Kush.";
                        break;
                    case 1:
                        uIControl.uiGem.SetActive(false);
                        uIControl.uiZigg.SetActive(false);
                        uIControl.uiProfitPerSecond.SetActive(false);
                        uIControl.uiSeed.SetActive(false);
                        uIControl.btnUpgrade.SetActive(false);
                        uIControl.btnBox.SetActive(false);
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(false);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[0];
                        uIControl.txtTut.text = "The plant will generate money for you, all you have to do is swipe.";
                        uIControl.missionTxt.text = "Collect 10 gold.\nReward : 10 gold";
                        break;
                    case 2:
                        uIControl.uiGem.SetActive(false);
                        uIControl.uiZigg.SetActive(false);
                        uIControl.uiProfitPerSecond.SetActive(false);
                        uIControl.uiSeed.SetActive(false);
                        uIControl.btnBox.SetActive(false);
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(false);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionImg.SetNativeSize();

                        uIControl.txtTut.gameObject.SetActive(false);
                        uIControl.txtTut.gameObject.SetActive(true);
                        uIControl.txtTut.text = "Upgrade your crop to intcrease profit, tap or hold to upgrade.";
                        uIControl.missionTxt.text = "Upgrade 5 California Kush.\nReward : 100 gold";
                        uIControl.btnUpgrade.SetActive(true);
                        break;
                    case 3:
                        uIControl.uiGem.SetActive(false);
                        uIControl.uiZigg.SetActive(false);
                        uIControl.uiProfitPerSecond.SetActive(false);
                        uIControl.uiSeed.SetActive(false);
                        uIControl.btnBox.SetActive(false);

                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(false);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionImg.SetNativeSize();
                        uIControl.missionTxt.text = "Unlock Second Plot.\nReward : 500 gold";
                        break;
                    case 4:
                        uIControl.uiGem.SetActive(false);
                        uIControl.uiZigg.SetActive(false);
                        uIControl.uiProfitPerSecond.SetActive(false);
                        uIControl.uiSeed.SetActive(false);
                        uIControl.btnBox.SetActive(false);
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(false);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionImg.SetNativeSize();
                        uIControl.animNV1.Play("out");

                        uIControl.missionTxt.text = "Collect 1000 Gold. Remember to Upgrade!\nReward : 1000 gold";
                        break;
                    case 5:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true); uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
               
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionTxt.text = "Automatic California Kush Production.\nReward : 50.K gold";
                        break;
                    case 6:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true); uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
                 
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionTxt.text = "Active the watering\nReward : 50.K gold";
                        break;
                    case 7:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true); uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
                 
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        listGroundData.profit = Profit + 50000;
                        uIControl.ProfitTxt.text = GetTextUnit(Profit + 50000);
                        uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 50000);
                        StartCoroutine(runInitCoin());
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionTxt.text = "Collect 100k Gold. Remember to Upgrade!\nReward : 100.K gold";
                        break;
                    case 8:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true);
                        uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
                  
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionTxt.text = "Make Party!\nReward : 20.M gold";
                        break;
                    case 9:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true);
                        uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
                    
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[1];
                        uIControl.missionTxt.text = "Unlock plot 5 !\nReward : 1.56B gold";
                        break;
                    case 10:
                        uIControl.uiGem.SetActive(true);
                        uIControl.uiZigg.SetActive(true);
                        uIControl.uiProfitPerSecond.SetActive(true);
                        uIControl.uiSeed.SetActive(true);
                        uIControl.btnBox.SetActive(true);
                      
                        uIControl.btndailyBonus.SetActive(false);
                        uIControl.btnSetting.SetActive(false);
                        uIControl.btnShopItem.SetActive(true);
                        uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionTxt.text = "Unlock plot 6 to go to the Center City!";
                        break;
                }
            }
            else
            {
                if (!CallSale(true))
                {
                    CloseGetOffLine();
                }
              
            }

        }
        else
        {
            phaogiay.Play();

            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                productControl[i].Init(i);
                productControl[i].transform.position = positionGround[i].position;
            }
            uIControl.endHarvest.gameObject.SetActive(true);
            uIControl.txtCountHarvest.text = "Harvest Season #" + dataConfig.countReset;
            uIControl.txtScaleHarvest.text = "0%";
            uIControl.gameplayObj.SetActive(true);
            StartCoroutine("MoveCountHarvest");
        }

        checkUpgradeSeed = null;
        checkUpgradeGold = null;
        CheckUpgrade();
        countProductUnlock = 0;
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].index >= 1)
            {
                CountProductUnlock = CountProductUnlock + 1;
            }
        }
        Profit = listGroundData.profit;
        ProfitTotal = ProfitTotal;
        CountProductUnlock = CountProductUnlock;
        Gem = Gem;
        CountFreeBox = CountFreeBox;
        CountGoldBox = CountGoldBox;

        Instance.ShowProfitsPerSeconds();
        audioControl.ChangeMusic(PlayerPrefs.GetFloat("mussic", 1));
        audioControl.ChangeSound(PlayerPrefs.GetFloat("sound", 1));
        listIndexBox = new List<int>();
        boxFlyList = new List<BoxFly>();
        coinFlyList = new List<CoinFly>();
        expFlyList = new List<ExpFly>();
        gemFlyList = new List<GemFly>();
        seedFlyList = new List<SeedFly>();
        resetObjControls = new List<ResetObjControl>();
        audioControl.OpenBgGame();
        audioControl.OpenBgStart();
        CheckRedDaily();
        uIControl.expControl.Change(dataConfig.level, (float)(dataConfig.exp / (40d * (2d * dataConfig.level - 1d))));
        CheckactiveReset();

        if (dataConfig.indexOpenLastGround >= 6)
        {
            uIControl.btnMissionObj.SetActive(true);
        }
        else
        {
            uIControl.btnMissionObj.SetActive(false);
        }
        CheckDailyMission();
        if (PlayerPrefs.GetInt("dailyBonus") != 0)
        {
            CancelNoti("dailyBonus");
        }
        if (PlayerPrefs.GetInt("8tieng") != 0)
        {
            CancelNoti("8tieng");
        }
        if (PlayerPrefs.GetInt("24tieng") != 0)
        {
            CancelNoti("24tieng");
        }
        if (PlayerPrefs.GetInt("48tieng") != 0)
        {
            CancelNoti("48tieng");
        }
        timeSale = ReadTimestamp(dataConfig.timeShowSale).Add(new System.TimeSpan(2, 0, 0)).Subtract(UnbiasedTime.Instance.Now());
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            ListDecoration decoration = GetBaseDecoration(listGameObjectDecoration[i].name);
            if (decoration.unlockDecoration == 2)
            {
                listGameObjectDecoration[i].SetActive(true);
                if (decoration.id == "tuong1" || decoration.id == "tuong2" || decoration.id == "tuong3")
                {
                    tuong.SetActive(false);
                }
                if(dataConfig.indexTur< 4)
                ThungRac[0].gameObject.SetActive(false);
            }
            else
            {
                listGameObjectDecoration[i].SetActive(false);
            }
        }
        if (!dataConfig.buyAllCommon || !dataConfig.buyAllvip || !dataConfig.buyAllUncommon || !dataConfig.buyGolden)
        {
            if (dataConfig.countReset >= 1)
            {
                uIControl.vipOfferbtn.SetActive(true);
            }
        }
        if (!PlayerPrefs.HasKey("trash"))
        {
            PlayerPrefs.SetInt("trash", 1);
        }
    }
}
