using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Firebase.Analytics;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public partial class GameManager : MonoBehaviour
{
    private float timeholdRac;
    public static bool isReset;
    public thungRac[] ThungRac;
    public Sprite bgNgay;
    public Sprite bgDem;
    public ListGroundData listGroundData;
    public GameObject popupRate;
    public GameObject popupUpdateGame;
    public GameObject panelStastPlant;
    public GameObject panelSale;
    public GameObject[] listGameObjectDecoration;
    public BaseProduct[] baseProducts;
    public BaseProduct[] baseLegendMonth;
    public string nameCashClick;
    public Transform[] positionGround;
    public Transform canvasProduct;
    public Sprite[] groundSpr;
    public Sprite[] frameSpr;
    public Sprite[] profitXe;
    public Sprite imgBox;
    public Color[] frameColor;
    public Sprite[] avaKhung;
    public ItemChoseProduct item;
    public Image avaPlants;
    public Text txtnamePlant;
    public Text txtnameClass;
    public Text txtBaseProfit;
    public GameObject btnBuy;
    public GameObject khungava;

    public GameObject khungbt;
    public GameObject khungcomingsoon;
    public GameObject tuong;
    public GameObject panelShopTrash;
    public Color gray = new Color32(143, 143, 143, 255);
    public DataConfig dataConfig;
    public ProductControl[] productControl;
    public GameObject bg;
    public GameObject ground;

    #region SaleObj
    public GameObject shopItem;
    public GameObject shopItemNormal;
    public GameObject shopCow;
    public GameObject rainbowObj;
    public GameObject denHighObj;
    public GameObject cowX5;
    public GameObject cowX2;
    public GameObject cowNull;
    public GameObject btnShareFB;
    public GameObject btnYoutube;
    public GameObject btnLikeFB;
    public GameObject btnLikePar;
    public GameObject sale0;
    public GameObject sale1;
    public GameObject sale2;
    public GameObject sale3;
    public GameObject sale4;
    public GameObject sale5;
    public GameObject sale6;
    public GameObject sale7;
    public GameObject sale8;
    public GameObject sale9;
    public GameObject sale10;
    #endregion
    public touchButton btnThungRac;
    private Sale0 sale0Scripts;
    private Sale1 sale1Scripts;
    private Sale2 sale2Scripts;
    private Sale3 sale3Scripts;
    private Sale4 sale4Scripts;
    private Sale5 sale5Scripts;
    private Sale6 sale6Scripts;
    private Sale7 sale7Scripts;
    private Sale8 sale8Scripts;
    private Sale9 sale9Scripts;
    private Sale10 sale10Scripts;
    public double scaleCloud = 1;
    public double scaleRainbow = 1;
    public double scaleLoa = 1;
    public SpriteRenderer bgRender;
    #region Unlock ground logic
    public double[] priceUnlock;
    #endregion
    public ParticleSystem phaogiay;
    private bool OpenDaily;
    public bool ShowAds;

    private List<int> listIndexBox;
    public FlyCam Drone;
    public static bool isCloseOffline;
    public ChoseProductControl choseProductControl;
    public UIControl uIControl;
    public GetOffline getOffline;
    public ItemShopItem[] itemShopItems;
    public ItemShopItem[] itemShopNormal;
    public BaseLevelList[] listDataUpgradeGround;

    //Xác định thời điểm lần đầu vào game
    private bool firstTimeOn;
    private StructItemList checkUpgradeGold;
    private StructItemList checkUpgradeSeed;

    [Header("GameObjectFly")]
    public GameObject shop;

    public GameObject rainObj;
    public GameObject coinFly;
    public GameObject expFly;
    public GameObject resetObjFly;
    public GameObject boxFly;
    public GameObject gemFly;
    public GameObject seedFly;

    [Header("ItemShopConfig")]
    public BaseItem baseItemAuto;

    public BaseItem baseItemCutAllTime;
    public BaseItem baseItemPowerSeed;
    public BaseItem baseItemSaleUpgrade;
    public BaseItem baseItemScaleAllProfit;
    public BaseItem[] baseItemScale1Profit;
    public BaseItem[] baseupgradeProfit;

    public BaseItem basePowerSeedSeed;
    public BaseItem baseSaleUpgradeSeed;
    public BaseItem baseScaleAllProfitsSeed;
    public BaseItem basex31Profits;

    public BaseItem[] baseItemGem;
    public BaseItem[] baseItemIap;

    [Header("Missons")]
    public BaseMission[] baseMission;
    public BaseDecoration[] baseDecoration;

    public UnityEngine.TrailRenderer trailObj;
    public List<BoxFly> boxFlyList;
    public List<CoinFly> coinFlyList;
    public List<ExpFly> expFlyList;
    public List<GemFly> gemFlyList;
    public List<SeedFly> seedFlyList;
    public List<ResetObjControl> resetObjControls;
    public double[] StartBootsQuality;
    public double baseBoots;

    public double speedBoots;
    private TimeSpan timeCountRainBow;
    public TimeSpan timeCountThungRac;
    public TimeSpan timeSale;
    public TimeSpan timeCountLoa;
    public TimeSpan timeCountCloud;
    public TimeSpan oneSeconds = new TimeSpan(0, 0, 1);
    private List<BaseProduct> listComon;
    private List<BaseProduct> listUnComon;
    private List<BaseProduct> listRare;
    private List<BaseProduct> listLegendary;
    private List<BaseProduct> listVip;
    public List<BaseProduct> listLock;
    public bool buyTrashInShop;
    public Animation animXe;
    private bool changeListProductZigg;
    private int countRes;
    private int deCountRes;
    public int CountFreeBox
    {
        get
        {
            return dataConfig.countFreeBox;
        }
        set
        {
            dataConfig.countFreeBox = value;
            if (dataConfig.indexOpenLastGround >= 9)
            {
                if (value > 0)
                {
                    if (!uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(true);
                    }
                    uIControl.txtCountNotiBox.text = value.ToString();
                }
                else if (uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf && Profit < System.Math.Pow(10, 19) * System.Math.Pow(3, Instance.dataConfig.countOpenBox))
                {
                    uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }

    public int CountGoldBox
    {
        get
        {
            return dataConfig.countGoldBox;
        }
        set
        {
            dataConfig.countGoldBox = value;
        }
    }
    public int CountProductUnlock
    {
        get { return countProductUnlock; }
        set
        {
            countProductUnlock = value;
            uIControl.txtCountProductUnlock.text = value + "/53";
        }
    }

    private int countProductUnlock;
    public SpriteRenderer sprProfitXe;
    public double totalProfitHigh;
    public AudioControl audioControl;
    private Action ConfirmSeed;
    public StateGame stateGame;
    public StateUpgrade stateUpgrade;
    public double Profit
    {
        get
        {
            return listGroundData.profit;
        }
        set
        {
            listGroundData.profit = value;
            uIControl.ProfitTxt.text = GetTextUnit(value);
            uIControl.ProfitinShopTxt.text = GetTextUnit(value);
            if (stateGame == StateGame.normal)
            {
                for (int i = 0; i < productControl.Length; i++)
                {
                    productControl[i].CheckLock();
                }
            }
            if (CountFreeBox <= 0 && dataConfig.indexOpenLastGround >= 9)
            {
                if (Profit < System.Math.Pow(10, 19) * System.Math.Pow(3, Instance.dataConfig.countOpenBox))
                {
                    if (uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                    {
                        uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(false);
                    }
                }
                else if (!uIControl.txtCountNotiBox.transform.parent.gameObject.activeSelf)
                {
                    uIControl.txtCountNotiBox.transform.parent.gameObject.SetActive(true);
                    uIControl.txtCountNotiBox.text = "!";
                }
            }
            #region mission
            if (!getOffline.gameObject.activeSelf)
            {
                switch (dataConfig.indexTur)
                {
                    case 1:
                        if (value >= 10)
                        {
                            dataConfig.indexTur = 2;
                            listGroundData.profit = value + 10;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 10);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 10);
                            StartCoroutine(runInitCoin());
                            uIControl.txtMissionAnim.Play();
                            uIControl.missionImg.sprite = uIControl.missionIcon[1];
                            uIControl.missionImg.SetNativeSize();
                            uIControl.missionTxt.text = "Upgrade 5 California Kush.\nReward : 100 gold";
                            uIControl.btnUpgrade.SetActive(true);
                            audioControl.misionSource.Play();
                            uIControl.animNV1.Play("in");
                            uIControl.txtTut.gameObject.SetActive(false);
                            uIControl.txtTut.gameObject.SetActive(true);
                            uIControl.txtTut.text = "Upgrade your crop to intcrease profit, tap or hold to upgrade.";
                            uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                            uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                            {
                                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                                uIControl.animNV1.Play("out");
                                UpGradeButton();
                            });
                        }
                        break;
                    case 2:
                        if (Instance.listGroundData.data[0].idProduct != string.Empty && Instance.listGroundData.data[0].levelProduct >= 5)
                        {
                            dataConfig.indexTur = 3;
                            listGroundData.profit = value + 100;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 100);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 100);
                            StartCoroutine(runInitCoin());
                            uIControl.txtMissionAnim.Play();
                            uIControl.missionTxt.text = "Unlock Second Plot.\nReward : 500 gold";
                            audioControl.misionSource.Play();
                        }
                        break;
                    case 3:
                        if (value > priceUnlock[1] && stateGame == StateGame.normal)
                        {
                            audioControl.misionSource.Play();
                            uIControl.animNV1.Play("in");
                            uIControl.txtTut.text = "Now keep on harvest and advance to your next crop.";
                            uIControl.buttonTur.Init(positionGround[1], () =>
                            {
                                productControl[1].OnClickLock();
                                dataConfig.indexTur = 4;
                                listGroundData.profit = Profit + 500;
                                uIControl.ProfitTxt.text = GetTextUnit(Profit);
                                uIControl.ProfitinShopTxt.text = GetTextUnit(Profit);
                                StartCoroutine(runInitCoin());
                                uIControl.animNV1.Play("out");
                                uIControl.missionTxt.text = "Collect 1000 Gold. Remember to Upgrade!\nReward : 1000 gold";
                                uIControl.txtMissionAnim.Play();
                            });
                        }
                        break;
                    case 4:
                        if (value >= 1000)
                        {
                            audioControl.misionSource.Play();
                            dataConfig.indexTur = 5;
                            uIControl.missionTxt.text = "Automatic California Kush Production.\nReward : 50.K gold";
                            uIControl.txtMissionAnim.Play();
                            uIControl.uiGem.SetActive(true);
                            uIControl.uiZigg.SetActive(true);
                            uIControl.uiProfitPerSecond.SetActive(true);
                            uIControl.uiSeed.SetActive(true);
                            uIControl.btnBox.SetActive(true);
                            uIControl.btnShopItem.SetActive(true);
                            for (int i = 0; i < ThungRac.Length; i++)
                            {
                                if (i != PlayerPrefs.GetInt("trash"))
                                {
                                    ThungRac[i].gameObject.SetActive(false);
                                }
                                else
                                {
                                    ThungRac[i].gameObject.SetActive(true);
                                }

                            }

                            listGroundData.profit = value + 1000;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 1000);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 1000);
                            StartCoroutine(runInitCoin());

                            uIControl.animNV2.Play("in");
                            uIControl.txtTut2.text = "This is Shop you can upgrade your reseach here.";
                            uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                            {
                                OpenShop(0);
                                audioControl.misionSource.Play();
                                uIControl.txtTut2.gameObject.SetActive(false);
                                uIControl.txtTut2.gameObject.SetActive(true);
                                uIControl.txtTut2.text = "Buy the automatic research so your plant with automatically generate money without stopping.";
                                uIControl.buttonTur.Init(itemShopNormal[0].transform, () =>
                                {
                                    itemShopNormal[0].Buy();
                                    dataConfig.indexTur = 6;
                                    audioControl.misionSource.Play();
                                    listGroundData.profit = Profit + 50000;
                                    uIControl.ProfitTxt.text = GetTextUnit(Profit);
                                    uIControl.ProfitinShopTxt.text = GetTextUnit(Profit);
                                    StartCoroutine(runInitCoin());
                                    uIControl.animNV2.Play("out");
                                    uIControl.missionTxt.text = "Active the watering\nReward : 50.K gold";
                                    uIControl.txtMissionAnim.Play();
                                });
                            });
                        }
                        break;
                    case 7:
                        if (value >= 100000)
                        {
                            audioControl.misionSource.Play();
                            dataConfig.indexTur = 8;
                            uIControl.btnHighObj.SetActive(true);
                            uIControl.missionTxt.text = "Make Party!\nReward : 20.M gold";
                            uIControl.txtMissionAnim.Play();
                            uIControl.btnHighObj.SetActive(true);

                            listGroundData.profit = value + 100000;
                            uIControl.ProfitTxt.text = GetTextUnit(value + 100000);
                            uIControl.ProfitinShopTxt.text = GetTextUnit(value + 100000);
                            StartCoroutine(runInitCoin());
                            uIControl.txtTut2.text = "The Light will double your harvest profits.";
                            uIControl.buttonTur.Init(uIControl.btnHighObj.transform, () =>
                            {
                                uIControl.animNV2.Play("out");
                                listGroundData.profit = Profit + 20000000;
                                uIControl.ProfitTxt.text = GetTextUnit(Profit);
                                uIControl.ProfitinShopTxt.text = GetTextUnit(Profit);
                                StartCoroutine(runInitCoin());
                                audioControl.misionSource.Play();
                            uIControl.missionTxt.text = "Unlock plot 5 !\nReward : 1.56B gold";
                            uIControl.txtMissionAnim.Play();
                                dataConfig.indexTur = 9;
                                CallToHigh();

                            });
                        }
                        break;
                    case 9:
                        if (value > priceUnlock[4] && stateGame == StateGame.normal)
                        {
                            audioControl.misionSource.Play();

                            uIControl.buttonTur.Init(positionGround[4], () =>
                            {
                                productControl[4].OnClickLock();
                                dataConfig.indexTur = 10;
                                listGroundData.profit = Profit + 1560000000;
                                uIControl.ProfitTxt.text = GetTextUnit(Profit);
                                uIControl.ProfitinShopTxt.text = GetTextUnit(Profit);
                                StartCoroutine(runInitCoin());
                                uIControl.missionTxt.text = "Unlock plot 6 !";
                                uIControl.txtMissionAnim.Play();
                                uIControl.animNV1.Play("in");
                                uIControl.txtTut.text = "Wow ! you unlock plot 5 and reward 1.56B. Let's get 1.57B and advance to next crop.";
                                StartCoroutine(hideGameObject(uIControl.animNV1));
                            });
                        }
                        break;
                }
            }
            #endregion
            CheckUpgrade();
        }
    }
    public double ProfitTotal
    {
        get
        {
            return listGroundData.profitTotal;
        }
        set
        {
            listGroundData.profitTotal = value;

        }
    }

    public double Gem
    {
        get
        {
            return dataConfig.gem;
        }
        set
        {
            dataConfig.gem = value;
            uIControl.gemTxt.text = GetTextUnit(value);
            uIControl.geminShopTxt.text = GetTextUnit(value);
        }
    }
    public double CashPurchase
    {
        get
        {
            return dataConfig.gemPurchase;
        }
        set { dataConfig.gemPurchase = value; }
    }

    public double CashEarn
    {
        get
        {
            return dataConfig.gemEran;
        }
        set { dataConfig.gemEran = value; }
    }
    public double CashSpend
    {
        get
        {
            return dataConfig.gemSpend;
        }
        set { dataConfig.gemSpend = value; }
    }
    public double Seed
    {
        get
        {
            return dataConfig.seed;
        }
        set
        {
            dataConfig.seed = value;
            uIControl.seedTxt.text = GetTextUnit(value);
            uIControl.seedinShopTxt.text = GetTextUnit(value);
            uIControl.powerSeedTxt.text = GetTextUnit(value * PowerSeedBonus) + "%";
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
            CheckUpgrade();
        }
    }
    public double PowerSeedBonus
    {
        get { return listGroundData.powerSeedBonus; }
        set
        {
            listGroundData.powerSeedBonus = value;
            uIControl.powerSeedBonusTxt.text = value + "%";
            uIControl.powerSeedTxt.text = GetTextUnit(Seed * value) + "%";
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
            ShowProfitsPerSeconds();
        }
    }

    public float ScaleAllProfit
    {
        get
        {
            return listGroundData.scaleAllProfit;
        }
        set
        {
            listGroundData.scaleAllProfit = value;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }
        }
    }

    public float CutAllTime
    {
        get
        {
            return listGroundData.cutAllTime;
        }
        set
        {
            listGroundData.cutAllTime = value;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetCoolDown();
            }
        }
    }

    public void ShowProfitsPerSeconds()
    {
        double profitPerSeconds = 0;
        for (int i = 0; i < productControl.Length; i++)
        {
            profitPerSeconds += productControl[i].GetProfitPerSeconds();
        }
        uIControl.txtProfitsPerSeconds.text = GetTextUnit(profitPerSeconds) + "/s";
    }

    void OnApplicationPause(bool pause)
    {
        #region Save game
        if (pause)
        {
            if (listGroundData != null)
            {
                listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
                PlayerPrefs.SetString("data", JsonUtility.ToJson(listGroundData));
            }
            if (dataConfig != null)
            {
                PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
            }
            LogUserProPerties();
            CallNoti(new DateTime(UnbiasedTime.Instance.Now().AddDays(1).Year, UnbiasedTime.Instance.Now().AddDays(1).Month, UnbiasedTime.Instance.Now().AddDays(1).Day).Subtract(UnbiasedTime.Instance.Now()),
                "New day has come, come and get your Reward for bigger Prize", "dailyBonus");
            CallNoti(new TimeSpan(8, 0, 0), "Your Bud Farm is missing you,comback and say \"Hi\"", "8tieng");
            CallNoti(new TimeSpan(24, 0, 0), "Your Bud farm has full of Coins, come and collect all of it", "24tieng");
            CallNoti(new TimeSpan(48, 0, 0), "Someting happen with your Bud farm? They need you help!!!", "48tieng");
        }
        else
        {
            if (!firstTimeOn)
            {
                firstTimeOn = true;
            }
            else
            {
                if (!ShowAds)
                {
                    if (dataConfig.timeClound != string.Empty && timeCountCloud != TimeSpan.Zero)
                    {
                        StopCoroutine("CountDownCloud");
                        TimeSpan tmpTimeCount = ReadTimestamp(dataConfig.timeClound).Subtract(UnbiasedTime.Instance.Now());
                        if (tmpTimeCount.TotalSeconds > 1)
                        {
                            timeCountCloud = tmpTimeCount;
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
                            scaleCloud = 1;
                            maybom.active = false;
                            voiPhunNuoc.active = false;
                        }
                    }
                    if (dataConfig.timeLoa != string.Empty && timeCountLoa != TimeSpan.Zero)
                    {
                        StopCoroutine("CountDownLoa");
                        TimeSpan tmpTimeCount = ReadTimestamp(dataConfig.timeLoa).Subtract(UnbiasedTime.Instance.Now());
                        if (tmpTimeCount.TotalSeconds > 1)
                        {
                            timeCountLoa = tmpTimeCount;
                            uIControl.loaCountObj.SetActive(true);
                            uIControl.loaCountObjAsk.SetActive(true);
                            if (dataConfig.scaleLoa == 0)
                            {
                                dataConfig.scaleLoa = 2;
                            }
                            scaleLoa = dataConfig.scaleLoa;
                            uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                            if (dataConfig.scaleLoa != 4)
                            {
                                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
                            }
                            else
                            {
                                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
                            }
                            uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") + ":" + timeCountLoa.Seconds.ToString("00");
                            StartCoroutine("CountDownLoa");
                            loaTivi.loaBat = true;
                        }
                        else
                        {
                            timeCountLoa = TimeSpan.Zero;
                            uIControl.loaCountObj.SetActive(false);
                            uIControl.loaCountObjAsk.SetActive(false);
                            scaleLoa = 1;
                            loaTivi.loaBat = false;
                        }
                    }
                    if (dataConfig.timeRainBow != string.Empty)
                    {
                        TimeSpan tmpTimeCount = ReadTimestamp(dataConfig.timeRainBow).Subtract(UnbiasedTime.Instance.Now());
                        if (tmpTimeCount.TotalSeconds > 1)
                        {
                            timeCountRainBow = tmpTimeCount;
                            uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" + timeCountRainBow.Minutes.ToString("00") + ":" + timeCountRainBow.Seconds.ToString("00");
                            StartCoroutine("CountDownRainBow");
                            if (!uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                            {
                                uIControl.txtTimeRainBow.gameObject.SetActive(true);
                            }
                            scaleRainbow = 3;
                            rainbowObj.SetActive(true);
                        }
                        else
                        {
                            timeCountRainBow = TimeSpan.Zero;
                            uIControl.txtTimeRainBow.gameObject.SetActive(false);
                            if (uIControl.txtTimeRainBow.gameObject.activeInHierarchy)
                            {
                                uIControl.txtTimeRainBow.gameObject.SetActive(false);
                            }
                            scaleRainbow = 1;
                            rainbowObj.SetActive(false);
                        }
                    }
                    if (dataConfig.timeThungRac != string.Empty)
                    {
                        TimeSpan tmpTimeCount = ReadTimestamp(dataConfig.timeThungRac).Subtract(UnbiasedTime.Instance.Now());
                        if (tmpTimeCount.TotalSeconds > 1)
                        {
                            timeCountThungRac = tmpTimeCount;
                            uIControl.timeThungRactxt.gameObject.SetActive(true);
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle ko rac");
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                            Debug.Log(1);
                            uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" + timeCountThungRac.Minutes.ToString("00") + ":" + timeCountThungRac.Seconds.ToString("00");
                            StartCoroutine("CountDownThungRac");
                        }
                        else
                        {
                            timeCountThungRac = TimeSpan.Zero;
                            uIControl.timeThungRactxt.gameObject.SetActive(false);
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Idle");
                            ThungRac[PlayerPrefs.GetInt("trash")].anim.SetInteger("type", 1);
                            Debug.Log(2);
                        }
                    }
                    double secondsOffline = 0;
                    if (listGroundData.lastTime != string.Empty)
                    {
                        TimeSpan tmpTimeSpan = UnbiasedTime.Instance.Now().Subtract(ReadTimestamp(listGroundData.lastTime));
                        if (tmpTimeSpan.TotalSeconds < 60f)
                        {
                            secondsOffline = 0;
                        }
                        else if (tmpTimeSpan.TotalHours > 8)
                        {
                            secondsOffline = 28800;
                        }
                        else
                        {
                            secondsOffline = tmpTimeSpan.TotalSeconds;
                        }

                    }
                    if (secondsOffline > 0 && stateGame != StateGame.reset && stateGame != StateGame.high)
                    {
                        if (stateGame == StateGame.upgrade)
                        {
                            UpGradeButton();
                        }
                        listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
                        double totalProfitOffline = 0;
                        for (int i = 0; i < listGroundData.data.Count; i++)
                        {
                            if (listGroundData.data[i].levelProduct > 0)
                            {
                                totalProfitOffline += productControl[i].SetProfitAfterTime(secondsOffline * (dataConfig.x5Offline ? 5 : 1));

                            }
                        }
                        if (totalProfitOffline > 0)
                        {
                            uIControl.gameplayObj.SetActive(false);
                            uIControl.obj.SetActive(false);
                            CloseAllPopUp();
                            getOffline.Init(totalProfitOffline);
                            dataConfig.timeOffline += totalProfitOffline;
                            listGroundData.timeOffline += totalProfitOffline;
                            dataConfig.countStartTime++;
                            listGroundData.timeOpen++;
                            LogEventOpenGame();
                        }
                    }
                }
                else
                {
                    ShowAds = false;
                }



            }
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
        }
        #endregion
    }

    #region Save game when quit

    private void OnApplicationQuit()
    {
        if (listGroundData != null)
        {
            listGroundData.lastTime = WriteTimestamp(UnbiasedTime.Instance.Now());
            PlayerPrefs.SetString("data", JsonUtility.ToJson(listGroundData));
        }
        if (dataConfig != null)
        {
            PlayerPrefs.SetString("dataconfig", JsonUtility.ToJson(dataConfig));
        }
        LogUserProPerties();
        CallNoti(new DateTime(UnbiasedTime.Instance.Now().AddDays(1).Year, UnbiasedTime.Instance.Now().AddDays(1).Month, UnbiasedTime.Instance.Now().AddDays(1).Day).Subtract(UnbiasedTime.Instance.Now()),
            "New day has come, come and get your Reward for bigger Prize", "dailyBonus");
        CallNoti(new TimeSpan(8, 0, 0), "Your Bud Farm is missing you,comback and say \"Hi\"", "8tieng");
        CallNoti(new TimeSpan(24, 0, 0), "Your Bud farm has full of Coins, come and collect all of it", "24tieng");
        CallNoti(new TimeSpan(48, 0, 0), "Someting happen with your Bud farm? They need you help!!!", "48tieng");
    }
    #endregion
}
