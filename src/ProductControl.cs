/*
 * One ground (GameManager.productControl[index], its state in listGroundData.data[index]). A
 * tapped ground grows its product for its cool-down and then pays its profit into Profit; an
 * automated ground starts again by itself. In upgrade mode a tap buys one, ten or as many levels
 * as Profit pays for; a locked ground, tapped when Profit covers priceUnlock[index], opens the
 * product chooser, and the chosen product is planted. In the reset phase each crop flies to the
 * market truck.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProductControl : MonoBehaviour
{
    public int index;
    public BaseProduct baseProduct;
    public GroundSpr groundSpr;
    public Animator productAnim;
    public Text txtLevel;
    public Text txtProfit;
    public Text txtPrice;
    public Image imgCoolDown;
    public Image btnUpgradeImg;
    public GameObject lockObj;
    public GameObject upgradeObj;
    double profit;
    float coolDown;
    float timer;
    bool growing;
    bool high;
    double lastOffline;

    GroundData Data
    {
        get { return GameManager.Instance.listGroundData.data[index]; }
    }

    /// <summary>
    /// An empty ground: locked, or unlocked and waiting for its product.
    /// </summary>
    public void Init(int i)
    {
        index = i;
        baseProduct = null;
        groundSpr.animator = null;
        growing = false;
        txtLevel.text = string.Empty;
        txtProfit.text = string.Empty;
        CheckLock();
    }

    /// <summary>
    /// Plants product id and returns what it earned in seconds of absence.
    /// </summary>
    public double Init(string id, double seconds)
    {
        GameManager gm = GameManager.Instance;
        baseProduct = gm.GetBaseProduct(id);
        Data.idProduct = id;
        if (Data.levelProduct == 0)
        {
            Data.levelProduct = 1;
        }
        groundSpr.animator = productAnim;
        groundSpr.spr.sprite = baseProduct.defaultGroundSpr;
        lockObj.SetActive(false);
        GetCoolDown();
        GetProfit();
        return SetProfitAfterTime(seconds);
    }

    public void GetProfit()
    {
        if (baseProduct == null)
        {
            return;
        }
        GameManager gm = GameManager.Instance;
        double boots = gm.StartBootsQuality[baseProduct.qualityItem];
        BaseLevelList levels = gm.listDataUpgradeGround[index];
        for (int i = 0; i < levels.levels.Length; i++)
        {
            if (Data.levelProduct >= levels.levels[i])
            {
                boots *= levels.boots[i];
            }
        }
        profit = baseProduct.baseProfit * Data.levelProduct * boots * Data.ScaleProfit * gm.ScaleAllProfit
            * (1 + gm.Seed * gm.PowerSeedBonus / 100) * gm.scaleCloud * gm.scaleLoa * gm.dataConfig.scaleProfitGem;
        txtLevel.text = "Lv " + Data.levelProduct;
        txtProfit.text = gm.GetTextUnit(profit);
        gm.ShowProfitsPerSeconds();
    }

    public void GetCoolDown()
    {
        if (baseProduct != null)
        {
            coolDown = baseProduct.coolDown * (100 - GameManager.Instance.CutAllTime) / 100 / (float)GameManager.Instance.scaleRainbow;
        }
    }

    public double GetProfitPerSeconds()
    {
        return baseProduct != null && Data.isAuto ? profit / coolDown : 0;
    }

    void Update()
    {
        if (baseProduct == null || GameManager.Instance.stateGame == GameManager.StateGame.reset)
        {
            return;
        }
        if (!growing && (Data.isAuto || high))
        {
            growing = true;
            timer = 0;
        }
        if (growing)
        {
            timer += Time.deltaTime;
            imgCoolDown.fillAmount = Mathf.Clamp01(timer / coolDown);
            if (timer >= coolDown)
            {
                growing = false;
                Harvest();
            }
        }
    }

    void Harvest()
    {
        GameManager gm = GameManager.Instance;
        double pay = high ? profit * 2 : profit;
        if (high)
        {
            gm.totalProfitHigh += pay;
        }
        gm.ProfitTotal += pay;
        gm.Profit += pay;
        gm.InitCoin(transform);
        gm.CreateBox(transform);
    }

    void OnMouseDown()
    {
        GameManager gm = GameManager.Instance;
        if (baseProduct == null)
        {
            OnClickLock();
        }
        else if (gm.stateGame == GameManager.StateGame.upgrade)
        {
            Upgrade();
        }
        else if (gm.stateGame == GameManager.StateGame.normal && !growing)
        {
            growing = true;
            timer = 0;
        }
    }

    /// <summary>
    /// Opens the chooser for this ground when it is the next one and Profit covers its price.
    /// </summary>
    public void OnClickLock()
    {
        GameManager gm = GameManager.Instance;
        if (baseProduct == null && IsNext() && gm.Profit >= gm.priceUnlock[index])
        {
            gm.choseProductControl.Open(this);
        }
    }

    /// <summary>
    /// Pays the ground's price, opens its shop rows and plants the chosen product.
    /// </summary>
    public void Unlock(BaseProduct product)
    {
        GameManager gm = GameManager.Instance;
        gm.Profit -= gm.priceUnlock[index];
        gm.dataConfig.indexOpenLastGround++;
        gm.UnlockGround(index);
        Init(product.idProduct, 0);
        gm.CheckactiveReset();
    }

    bool IsNext()
    {
        var data = GameManager.Instance.listGroundData.data;
        return (index == 0 || data[index - 1].levelProduct > 0) && data[index].levelProduct == 0;
    }

    public void CheckLock()
    {
        if (baseProduct != null)
        {
            return;
        }
        GameManager gm = GameManager.Instance;
        lockObj.SetActive(IsNext());
        txtPrice.text = gm.GetTextUnit(gm.priceUnlock[index]);
        txtPrice.color = gm.Profit >= gm.priceUnlock[index] ? Color.white : gm.gray;
    }

    int LevelsToBuy()
    {
        GameManager gm = GameManager.Instance;
        switch (gm.stateUpgrade)
        {
            case GameManager.StateUpgrade.one:
                return 1;
            case GameManager.StateUpgrade.ten:
                return 10;
        }
        int n = 0;
        while (Price(n + 1) <= gm.Profit)
        {
            n++;
        }
        return Math.Max(n, 1);
    }

    /// <summary>
    /// The price of the next n levels, less the ground's upgrade sale (percent).
    /// </summary>
    double Price(int n)
    {
        double price = 0;
        for (int i = 0; i < n; i++)
        {
            price += baseProduct.baseProfit * 2 * Math.Pow(1.15, Data.levelProduct + i);
        }
        return price * (100 - Data.saleUpgrade) / 100;
    }

    void Upgrade()
    {
        GameManager gm = GameManager.Instance;
        int n = LevelsToBuy();
        double price = Price(n);
        if (gm.Profit < price)
        {
            return;
        }
        gm.Profit -= price;
        UpgradeLEvel(n);
        GetProfit();
        CheckColorUpgrade();
    }

    public void UpgradeLEvel(int levels)
    {
        Data.levelProduct += levels;
    }

    public void CheckColorUpgrade()
    {
        if (baseProduct != null)
        {
            btnUpgradeImg.color = GameManager.Instance.Profit >= Price(LevelsToBuy()) ? Color.white : GameManager.Instance.gray;
        }
    }

    public void ChangeTypeUpgrade()
    {
        CheckColorUpgrade();
    }

    public void ChangeToUpgrade()
    {
        upgradeObj.SetActive(baseProduct != null);
        CheckColorUpgrade();
    }

    public void changeToNormal()
    {
        high = false;
        upgradeObj.SetActive(false);
        CheckLock();
    }

    public void ChangeToHigh()
    {
        high = true;
        upgradeObj.SetActive(false);
    }

    /// <summary>
    /// Sends the crop to the market truck; each one counts down the harvest.
    /// </summary>
    public void ChangeToReset()
    {
        upgradeObj.SetActive(false);
        growing = false;
        if (baseProduct != null)
        {
            GameManager.Instance.InitResetObj(baseProduct.defaultGroundSpr, transform.position, true);
        }
    }

    public int CheckCountReset()
    {
        return baseProduct != null ? 1 : 0;
    }

    public void ChangeOnAnimationProduct(bool value)
    {
        productAnim.enabled = value;
    }

    public void changeBootsValue()
    {
        GetProfit();
    }

    /// <summary>
    /// What an automated ground earned in seconds; kept so that an ad can double it.
    /// </summary>
    public double SetProfitAfterTime(double seconds)
    {
        lastOffline = baseProduct != null && Data.isAuto && coolDown > 0 ? Math.Floor(seconds / coolDown) * profit : 0;
        return lastOffline;
    }

    /// <summary>
    /// A time-skip item: pays at once what the ground would earn in seconds, automated or not.
    /// </summary>
    public void SetProfitAfterTimeItem(double seconds)
    {
        if (baseProduct != null && coolDown > 0)
        {
            GameManager.Instance.Profit += Math.Floor(seconds / coolDown) * profit;
        }
    }

    public double SetDoubleAds()
    {
        return lastOffline;
    }
}
