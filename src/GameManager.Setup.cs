/*
 * Builds the game's startup state and extends it as plots open. Awake picks a background from the
 * UTC hour. It then either builds fresh price tables in listGroundData, with gold items in
 * structItemList and seed items in itemSeedList, or loads them from the PlayerPrefs key "data". It
 * does the same for dataConfig under "dataconfig", and finally sorts baseProducts into rarity
 * lists and listLock. UnlockGround appends one plot's upgrade rows to both item lists, re-sorts
 * them, calls CheckUpgrade and may advance the mission. dataConfig.dataZiggProducts is read by
 * position alongside baseProducts, so the two must keep the same length and order.
 */
using GoSheets;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shows the reset button and animXe while any plot from index 5 upward holds a product, and
    /// hides them otherwise. The first five plots never count.
    /// </summary>
    public void CheckactiveReset()
    {
        // Starting at 5 means a game with products only on plots 0 to 4 still ends with the button
        // hidden.
        for (int i = 5; i < productControl.Length; i++)
        {
            if(productControl[i].baseProduct!=null)
            {
                // The Oto(0) call runs only when the button goes from hidden to shown, so repeated
                // checks while it is already visible stay silent.
                if(!uIControl.btnResetObj.activeSelf)
                {
                    uIControl.btnResetObj.SetActive(true);
                    animXe.gameObject.SetActive(true);
                    audioControl.Oto(0);
                }    
                // One occupied plot is enough, so the scan stops at the first match and skips the
                // hide below.
                return;
            }
        }    
        // Reached only when no plot from index 5 onward has a baseProduct, including when
        // productControl has five or fewer entries.
        uIControl.btnResetObj.SetActive(false);
        animXe.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs before other scripts' Start, so Instance, listGroundData, dataConfig and the rarity
    /// lists are ready for them. Every branch below either creates or loads both saved objects, so
    /// neither is left null afterwards.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 50;
        // The hour comes from the UTC clock, not local time: from 15:00 to midnight UTC bgDem is
        // shown, and before 15:00 bgNgay is shown.
        if (DateTime.UtcNow.Hour >= 15)
        {
            bg.GetComponent<SpriteRenderer>().sprite = bgDem;
        }
        else
        {
            bg.GetComponent<SpriteRenderer>().sprite = bgNgay;
        }

        ShowAds = false;
        stateGame = StateGame.normal;
        stateUpgrade = StateUpgrade.one;
        // An empty "data" string means no save exists yet, so every shop row is generated from the
        // base item assets.
        if (PlayerPrefs.GetString("data")==string.Empty)
        {
            listGroundData = new ListGroundData();
            listGroundData.maxIndexScaleAllProfit = 6;
            // Builds 11 gold rows for the all-profit scaler. The first five take their price and
            // value straight from the start tables, and the remaining six are computed.
            for (int i = 0; i < 11; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemScaleAllProfit.idTypeItem;
                itemList.state = BaseItem.State.gold;
                // Rows 0 to 4 keep the default index, while computed rows get index i-5.
                if (i<5)
                {
                    itemList.price = baseItemScaleAllProfit.startlevelPrice[i];
                    itemList.value = baseItemScaleAllProfit.startlevelValueItem[i];
                }    
                else
                {
                    // Price grows geometrically. For example, at i = 7 the price is basePrice
                    // times scaleValue squared, the value is level[2] and the index is 2. The
                    // level array therefore needs at least six entries.
                    itemList.price = baseItemScaleAllProfit.basePrice * Math.Pow(baseItemScaleAllProfit.scaleValue, i-5);
                    itemList.value = baseItemScaleAllProfit.level[i-5];
                    itemList.index = i-5;
                }
                listGroundData.structItemList.Add(itemList);
            }

            // One gold row for each entry of the start tables. startlevelPrice must be at least as
            // long as startlevelValueItem, or the lookup throws.
            for (int i = 0; i < baseItemCutAllTime.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemCutAllTime.idTypeItem;
                itemList.state = BaseItem.State.gold;
                itemList.index = i;
                itemList.price = baseItemCutAllTime.startlevelPrice[i];
                itemList.value = baseItemCutAllTime.startlevelValueItem[i];
                listGroundData.structItemList.Add(itemList);
            }
            for (int i = 0; i < baseItemPowerSeed.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseItemPowerSeed.idTypeItem;
                itemList.state = BaseItem.State.gold;
                itemList.index = i;
                itemList.price = baseItemPowerSeed.startlevelPrice[i];
                itemList.value = baseItemPowerSeed.startlevelValueItem[i];
                listGroundData.structItemList.Add(itemList);
            }
            // Sorting uses StructItemList's own comparison, so row order in the list depends on
            // that type rather than on insertion order.
            listGroundData.structItemList.Sort();

            //=========Item Seed=================================================================
            listGroundData.maxIndexScaleAllProfitSeed = 10;
            // Builds 11 seed rows for the seed all-profit scaler. Row 0 comes from the start
            // tables, and rows 1 to 10 are computed from basePrice and scaleValue.
            for (int i = 0; i < 11; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = baseScaleAllProfitsSeed.idTypeItem;
                itemList.state = BaseItem.State.seed;
                // The value and index of rows 1 to 10 come from level[i-1], so level needs at
                // least ten entries.
                if (i<1)
                {
                    itemList.price = baseScaleAllProfitsSeed.startlevelPrice[i];
                    itemList.value = baseScaleAllProfitsSeed.startlevelValueItem[i];
                }
                else
                {
                    // The exponent depends on the row's position within a cycle of 13. For
                    // example, i = 3 gives (2 % 13) = 2 and exponent 2, while i = 8 gives 7, which
                    // falls in the 6 to 9 band, so the exponent is 8.
                    if((i-1) % 13 < 6)
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i - 1));
                    }    
                    else if((i - 1) % 13 >= 6 && (i - 1) % 13 < 10)
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i));
                    }    
                    else
                    {
                        itemList.price = baseScaleAllProfitsSeed.basePrice * Math.Pow(baseScaleAllProfitsSeed.scaleValue, (i + 1));
                    }    
                    itemList.value = baseScaleAllProfitsSeed.level[i-1];
                    itemList.index = i - 1;
                }
                listGroundData.itemSeedList.Add(itemList);
            }

            // Adds one seed row for each entry in basePowerSeedSeed's start tables, indexed by
            // position.
            for (int i = 0; i < basePowerSeedSeed.startlevelValueItem.Length; i++)
            {
                StructItemList itemList = new StructItemList();
                itemList.idItem = basePowerSeedSeed.idTypeItem;
                itemList.state = BaseItem.State.seed;
                itemList.index = i;
                itemList.price = basePowerSeedSeed.startlevelPrice[i];
                itemList.value = basePowerSeedSeed.startlevelValueItem[i];
                listGroundData.itemSeedList.Add(itemList);
            }
            listGroundData.itemSeedList.Sort();
        }    
        else
        {
            // Loading a save skips all table building, so rows added to the base assets later do
            // not appear in existing saves through this path.
            listGroundData = JsonUtility.FromJson<ListGroundData>(PlayerPrefs.GetString("data"));
            Debug.Log("aaaaa");
            for (int i = 0; i < listGroundData.data.Count; i++)
            {
                Debug.Log("aaaaa....."+i);
                // A saved plot whose product id no longer resolves gets its id replaced by
                // baseProducts[i*8]. For example, plot entry 2 would take the id of
                // baseProducts[16].
                if(GetBaseProduct(listGroundData.data[i].idProduct) == null)
                {
                    listGroundData.data[i].idProduct = baseProducts[i*8].idProduct;
                    Debug.Log("nnnnnn....."+i);
                }
            }
    
        }
        // An empty "dataconfig" string means a first run, so timers, product progress and
        // decorations all start from defaults.
        if (PlayerPrefs.GetString("dataconfig") == string.Empty)
        {
            dataConfig =new DataConfig();

            // All four timers start from the same reading of UnbiasedTime rather than from the
            // system clock.
            dataConfig.timeClound = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeLoa = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeRainBow = WriteTimestamp(UnbiasedTime.Instance.Now());
            dataConfig.timeThungRac = WriteTimestamp(UnbiasedTime.Instance.Now());

            // One DataZiggProduct per base product, in the same order and with index 0. Index 0
            // later places the product in listLock.
            for (int i = 0; i < baseProducts.Length; i++)
            {
                DataZiggProduct dataZiggProduct = new DataZiggProduct();
                dataZiggProduct.idProduct = baseProducts[i].idProduct;
                dataZiggProduct.index = 0;
                dataConfig.dataZiggProducts.Add(dataZiggProduct);  
            }
            for (int i = 0; i < baseDecoration.Length; i++)
            {
                ListDecoration listDecoration = new ListDecoration();
                listDecoration.id = baseDecoration[i].id;
                listDecoration.index = baseDecoration[i].index;
                listDecoration.nameDecoration = baseDecoration[i].nameDecoration;
                listDecoration.priceDecoration = baseDecoration[i].priceDecoration;
                // A separate PlayerPrefs integer keyed by the decoration id overrides the asset's
                // default unlock state.
                if(PlayerPrefs.HasKey(baseDecoration[i].id))
                {
                    listDecoration.unlockDecoration = PlayerPrefs.GetInt(baseDecoration[i].id);
                }
                else
                {
                    listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                }  

                dataConfig.listDecoration.Add(listDecoration);
            }    
        }
        else
        {
            dataConfig = JsonUtility.FromJson<DataConfig>(PlayerPrefs.GetString("dataconfig"));
            // Saved decorations are matched to baseDecoration by position. Only entries past the
            // saved count are added, and existing ones keep their stored values. For example, with
            // 5 saved and 7 base decorations, base[5] and base[6] are appended.
            if(dataConfig.listDecoration.Count < baseDecoration.Length)
            {
                for (int i = dataConfig.listDecoration.Count; i < baseDecoration.Length; i++)
                {
                    ListDecoration listDecoration = new ListDecoration();
                    listDecoration.id = baseDecoration[i].id;
                    listDecoration.index = baseDecoration[i].index;
                    listDecoration.nameDecoration = baseDecoration[i].nameDecoration;
                    listDecoration.priceDecoration = baseDecoration[i].priceDecoration;
                    // The decorations with ids "trash2" and "trash3" each read their unlock value
                    // from a dedicated key instead of their own id.
                    if (baseDecoration[i].id == "trash2")
                    {
                        if (PlayerPrefs.HasKey("UnlockTrash3"))
                        {
                            listDecoration.unlockDecoration = PlayerPrefs.GetInt("UnlockTrash3");
                        }
                        else
                        {
                            listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                        }
                    }
                     else if (baseDecoration[i].id == "trash3")
                    {
                        if (PlayerPrefs.HasKey("UnlockTrash2"))
                        {
                            listDecoration.unlockDecoration = PlayerPrefs.GetInt("UnlockTrash2");
                        }
                        else
                        {
                            listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                        }
                    }
                    else
                        if (PlayerPrefs.HasKey(baseDecoration[i].id))
                    {
                        listDecoration.unlockDecoration = PlayerPrefs.GetInt(baseDecoration[i].id);
                    }
                    else
                    {
                        listDecoration.unlockDecoration = baseDecoration[i].unlockDecoration;
                    }

                    dataConfig.listDecoration.Add(listDecoration);
                }
            }

            Debug.Log("basePorducts: "+baseProducts.Length);
            Debug.Log("dataZiggProduct : " + dataConfig.dataZiggProducts.Count);
            // Rebuilds the product progress list only when its length differs from baseProducts,
            // so that later index lookups line up with baseProducts again.
            if (baseProducts.Length != dataConfig.dataZiggProducts.Count)
            {
                List<DataZiggProduct> dataZiggProducts = new List<DataZiggProduct>();
                for (int j = 0; j < baseProducts.Length; j++)
                {
                    // Each base product reuses the progress entry that GetDatazigg returns for its
                    // id. A product with no saved progress gets a new entry with a default index.
                    if (GetDatazigg(baseProducts[j].idProduct) != null)
                    {
                        dataZiggProducts.Add(GetDatazigg(baseProducts[j].idProduct));
                    }
                    else
                    {
                        DataZiggProduct dataZiggProduct = new DataZiggProduct();
                        dataZiggProduct.idProduct = baseProducts[j].idProduct;
                        dataZiggProducts.Add(dataZiggProduct);
                    }
                }
                // The rebuilt list replaces the old one. Saved entries whose id no longer appears
                // in baseProducts are dropped.
                dataConfig.dataZiggProducts.Clear();
                dataConfig.dataZiggProducts = dataZiggProducts;
                
            }    
        }

        // The rarity lists are rebuilt on every start rather than saved.
        listComon = new List<BaseProduct>();
        listUnComon = new List<BaseProduct>();
        listRare = new List<BaseProduct>();
        listLegendary = new List<BaseProduct>();
        listVip = new List<BaseProduct>();
        listLock = new List<BaseProduct>();

        // qualityItem values 0 to 4 go into Comon, UnComon, Rare, Legendary and Vip respectively.
        // Any other value places the product in no list, including listLock.
        for (int i = 0; i < baseProducts.Length; i++)
        {
            switch (baseProducts[i].qualityItem)
            {
                case 0:
                    listComon.Add(baseProducts[i]);
                    // The progress entry is read at the same position i as the base product. This
                    // works only because the code above keeps both lists the same length and
                    // order.
                    if(dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index ==0)
                        {
                            listLock.Add(baseProducts[i]);
                        }    
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }    
                    
                    break;
                case 1:
                    listUnComon.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case 2:
                    listRare.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            // A locked rare product whose id contains "golden" is unlocked in
                            // place with index 1 instead of being added to listLock.
                            if (dataConfig.dataZiggProducts[i].idProduct.Contains("golden"))
                            {
                                dataConfig.dataZiggProducts[i].index = 1;
                            }
                            else
                            {
                                listLock.Add(baseProducts[i]);
                            }    
                        }    
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case 3:
                    listLegendary.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            listLock.Add(baseProducts[i]);
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;
                case 4:
                    listVip.Add(baseProducts[i]);
                    if (dataConfig.dataZiggProducts.Count != 0)
                    {
                        // A VIP product with saved progress is always forced to index 1, so it
                        // never enters listLock unless the progress list is empty.
                        if (dataConfig.dataZiggProducts[i].index == 0)
                        {
                            dataConfig.dataZiggProducts[i].index = 1;
                        }
                    }
                    else
                    {
                        listLock.Add(baseProducts[i]);
                    }
                    break;

            }
        }
    }

  
   /// <summary>
   /// Adds the shop rows that belong to plot index. Every base table read here must have an entry
   /// at that index, or the array access throws.
   /// </summary>
   public void UnlockGround(int index)
    {
        StructItemList itemList = new StructItemList();
        itemList.idItem = baseItemAuto.idTypeItem;
        itemList.state = BaseItem.State.gold;
        itemList.index = index;
        itemList.price = baseItemAuto.startlevelPrice[index];
        itemList.value = baseItemAuto.startlevelValueItem[index];
        listGroundData.structItemList.Add(itemList);

        
        StructItemList itemList2 = new StructItemList();
        itemList2.idItem = baseItemSaleUpgrade.idTypeItem;
        itemList2.state = BaseItem.State.gold;
        // The sale-upgrade row stores its start value, truncated to an integer, as its index.
        itemList2.index = (int)baseItemSaleUpgrade.startlevelValueItem[index];
        itemList2.price = baseItemSaleUpgrade.startlevelPrice[index];
        itemList2.value = baseItemSaleUpgrade.startlevelValueItem[index];
        listGroundData.structItemList.Add(itemList2);

        // One gold row per level of this plot's profit scaler, priced basePrice times scaleValue
        // to the power i. For example, level 2 costs basePrice times scaleValue squared.
        for (int i = 0; i < baseItemScale1Profit[index].level.Length; i++)
        {
            StructItemList itemList3 = new StructItemList();
            itemList3.idItem = baseItemScale1Profit[index].idTypeItem;
            itemList3.state = BaseItem.State.gold;
            itemList3.index = index;
            itemList3.price = baseItemScale1Profit[index].basePrice * Math.Pow(baseItemScale1Profit[index].scaleValue, i);
            itemList3.value = baseItemScale1Profit[index].level[i];
            listGroundData.structItemList.Add(itemList3);
        }
        // An extra row from the scaler's first start entry is added after the computed levels.
        // Sorting then places it among them.
        StructItemList itemList4 = new StructItemList();
        itemList4.idItem = baseItemScale1Profit[index].idTypeItem;
        itemList4.state = BaseItem.State.gold;
        itemList4.index = index;
        itemList4.price = baseItemScale1Profit[index].startlevelPrice[0];
        itemList4.value = baseItemScale1Profit[index].startlevelValueItem[0];
        listGroundData.structItemList.Add(itemList4);
        listGroundData.structItemList.Sort();

        //========ITEM SEED==================================================
        StructItemList itemList5 = new StructItemList();
        itemList5.idItem = baseSaleUpgradeSeed.idTypeItem;
        itemList5.state = BaseItem.State.seed;
        itemList5.index = (int)baseSaleUpgradeSeed.startlevelValueItem[index];
        itemList5.price = baseSaleUpgradeSeed.startlevelPrice[index];
        itemList5.value = baseSaleUpgradeSeed.startlevelValueItem[index];
        listGroundData.itemSeedList.Add(itemList5);

        // Adds only the x3 profit rows whose start value, truncated to an integer, equals this
        // plot's index. Each of these rows has a fixed value of 3.
        for (int i = 0; i < basex31Profits.startlevelPrice.Length; i++)
        {
            if((int)basex31Profits.startlevelValueItem[i] == index)
            {
                StructItemList itemList6 = new StructItemList();
                itemList6.idItem = basex31Profits.idTypeItem;
                itemList6.state = BaseItem.State.seed;
                itemList6.index = (int)basex31Profits.startlevelValueItem[i];
                itemList6.price = basex31Profits.startlevelPrice[i];
                itemList6.value = 3;
                listGroundData.itemSeedList.Add(itemList6);
            }    
        }
        // One seed row for each start price of this plot's profit upgrade, indexed by position.
        for (int i = 0; i < baseupgradeProfit[index].startlevelPrice.Length; i++)
        {
            StructItemList itemList7 = new StructItemList();
            itemList7.idItem = baseupgradeProfit[index].idTypeItem;
            itemList7.state = BaseItem.State.seed;
            itemList7.index = i;
            itemList7.price = baseupgradeProfit[index].startlevelPrice[i];
            itemList7.value = baseupgradeProfit[index].startlevelValueItem[i];
            listGroundData.itemSeedList.Add(itemList7);
        }    
        listGroundData.itemSeedList.Sort();

        // Runs after both lists are sorted, so it sees the plot's new rows in their final order.
        CheckUpgrade();


        // Mission step 9 completes only when plot index 4 is unlocked. Unlocking it advances
        // indexTur to 10, so the bonus cannot be paid twice.
        if(dataConfig.indexTur == 9 && index == 4)
        {
            audioControl.misionSource.Play();
            dataConfig.indexTur = 10;
            // Adds a fixed amount to Profit, stores it as the saved profit and refreshes both
            // profit labels. The coin effect coroutine starts afterwards.
            listGroundData.profit = Profit + 1560000000;
            uIControl.ProfitTxt.text = GetTextUnit(Profit + 1560000000);
            uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 1560000000);
            StartCoroutine(runInitCoin());
            uIControl.missionTxt.text = "Unlock plot 6 to go to the Center City!";
            uIControl.txtMissionAnim.Play();
        }    
    }

    /// <summary>
    /// Writes a time for the save as its ticks; ReadTimestamp gives back the same time.
    /// </summary>
    public string WriteTimestamp(DateTime time)
    {
        return time.Ticks.ToString();
    }

    public DateTime ReadTimestamp(string timestamp)
    {
        return new DateTime(long.Parse(timestamp));
    }

    /// <summary>
    /// Lights the red upgrade marker when the cheapest gold or seed row can be paid and is not the
    /// one the home tab last showed.
    /// </summary>
    public void CheckUpgrade()
    {
        if ((listGroundData.structItemList.Count > 0 && Profit >= listGroundData.structItemList[0].price && checkUpgradeGold != listGroundData.structItemList[0])
            || (listGroundData.itemSeedList.Count > 0 && Seed >= listGroundData.itemSeedList[0].price && checkUpgradeSeed != listGroundData.itemSeedList[0]))
        {
            if (!uIControl.redCheckUpgrade.activeSelf)
            {
                uIControl.redCheckUpgrade.SetActive(true);
            }
        }
    }
}
