/*
 * Drives one row of the shop. One Init overload fills it from a gold or seed item record picked by
 * index, and the other from a gem or real-money BaseItem; both end by calling CheckPrice.
 * CheckPrice disables and greys out gold and seed rows the player cannot afford, and it runs again
 * in OnEnable so a reopened shop shows current balances. Buy re-checks the balance and hands the
 * purchase to GameManager, or to IapControl for real-money rows, using the stateBase, structItem
 * and v left by the last Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopItem : MonoBehaviour
{
    public Image avaImg;
    public Image coinImg;
    public Image farmeImg;
    public Image btImg;
    public Text desTxt;
    public Text priceTxt;
    /// <summary>
    /// Item record for gold and seed rows; it is null for gem and IAP rows, which makes CheckPrice
    /// treat them as buyable.
    /// </summary>
    public StructItemList structItem;
    /// <summary>
    /// BaseItem from the last gem or IAP Init; Buy reads its price, type id and name.
    /// </summary>
    BaseItem v;
    public Button bt;
    /// <summary>
    /// Currency chosen by the last Init; Buy switches on it.
    /// </summary>
    BaseItem.State stateBase;
    /// <summary>
    /// Fills a gold or seed row from that currency's item list at position index; b supplies the
    /// description template and the default picture.
    /// </summary>
    public void Init(int index, BaseItem b, BaseItem.State state)
    {
        // Any other state leaves structItem and the icons from the previous Init unchanged.
        switch (state)
        {
            case BaseItem.State.gold:
                structItem = GameManager.Instance.listGroundData.structItemList[index];
                coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop[0];
                coinImg.SetNativeSize();
                farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop[0];
                break;
            case BaseItem.State.seed:
                structItem = GameManager.Instance.listGroundData.itemSeedList[index];
                coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop[1];
                coinImg.SetNativeSize();
                farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop[1];
                break;
        }
        if (coinImg.gameObject.activeInHierarchy == false)
        {
            coinImg.gameObject.SetActive(true);
        }
        stateBase = state;
        // Holds the text between two Replace calls when a template has both the "Product" and
        // "Value" placeholders.
        string sr = string.Empty;
        if (structItem != null)
        {
            priceTxt.text = GameManager.Instance.GetTextUnit(structItem.price);
            // idItem decides which placeholders in b.txtItem are filled and which picture is
            // shown; the placeholders are the words "Product" and "Value" including their quote
            // marks.
            switch (structItem.idItem)
            {
                // The product name comes from the ground entry at structItem.index.
                case 0:
                    desTxt.text = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                case 1:
                    desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                case 2:
                    desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                case 3:
                    sr = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
                    desTxt.text = sr.Replace("\"Value\"", structItem.value.ToString());
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                // Fills in the product name but writes a fixed 20 as the value instead of
                // structItem.value.
                case 25:
                    sr = 
                    b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
                    desTxt.text = sr.Replace("\"Value\"", "20");
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                case 4:
                    desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
                    // A value of 2 uses the normal picture, and any other value uses the sprAvax3
                    // picture.
                    if (structItem.value==2)
                    {
                        avaImg.sprite = b.sprAva;
                    }
                    else
                    {
                        avaImg.sprite = b.sprAvax3;
                    }
                    
                    avaImg.SetNativeSize();
                    break;
                case 15:
                    desTxt.text = b.txtItem.Replace("\"Value\"", structItem.value.ToString());
                    avaImg.sprite = b.sprAva;
                    avaImg.SetNativeSize();
                    break;
                // Shows the product's default ground sprite instead of the item picture.
                case 14:
                    desTxt.text = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
                    avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).defaultGroundSpr;
                    avaImg.SetNativeSize();
                    break;
                // Reached by ids not listed above. Ids below 15 look up the product at
                // structItem.index, and higher ids derive the product from the id itself.
                default:
                    if (structItem.idItem < 15)
                    {
                        sr = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).nameProduct);
                        desTxt.text = sr.Replace("\"Value\"", structItem.value.ToString());
                        avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.index].idProduct).defaultGroundSpr;
                        avaImg.SetNativeSize();
                    }
                    else
                    {
                        // The ground entry is idItem - 16, so idItem 20 names the product of
                        // data[4].
                        sr = b.txtItem.Replace("\"Product\"", GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.idItem - 16].idProduct).nameProduct);
                        desTxt.text = sr.Replace("\"Value\"", structItem.value.ToString());
                        avaImg.sprite = GameManager.Instance.GetBaseProduct(GameManager.Instance.listGroundData.data[structItem.idItem - 16].idProduct).defaultGroundSpr;
                        avaImg.SetNativeSize(); 
                    }
                    break;
            }
        }
        CheckPrice();
    }
    /// <summary>
    /// Fills a gem or real-money row straight from a BaseItem and clears structItem, so CheckPrice
    /// leaves the row enabled.
    /// </summary>
    public void Init(BaseItem b,  BaseItem.State state)
    {
        v = b;
        structItem = null;
        switch (state)
        {
            case BaseItem.State.gem:
                stateBase = BaseItem.State.gem;
                if (coinImg.gameObject.activeInHierarchy == false)
                {
                    coinImg.gameObject.SetActive(true);
                }
                coinImg.sprite = GameManager.Instance.uIControl.sprIconItmeShop[2];
                coinImg.SetNativeSize();
                farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop[2];
                switch (b.idTypeItem)
                {
                    // Type 26 puts dataConfig.scaleProfitGem, formatted with GetTextUnit, in place
                    // of "Value".
                    case 26:
                        priceTxt.text = b.basePrice.ToString();
                        desTxt.text = b.txtItem.Replace("\"Value\"", GameManager.Instance.GetTextUnit(GameManager.Instance.dataConfig.scaleProfitGem));
                        avaImg.sprite = b.sprAva;
                        avaImg.SetNativeSize();
                        break;
                    default:
                        priceTxt.text = b.basePrice.ToString();
                        desTxt.text = b.txtItem;
                        avaImg.sprite = b.sprAva;
                        avaImg.SetNativeSize();
                        break;
                }
               
                break;
            // Real-money rows hide the currency icon and show basePrice after a dollar sign.
            case BaseItem.State.iap:
                stateBase = BaseItem.State.iap;
                if (coinImg.gameObject.activeInHierarchy == true)
                {
                    coinImg.gameObject.SetActive(false);
                }
                priceTxt.text = "$" + b.basePrice;
                desTxt.text = b.txtItem;
                avaImg.sprite = b.sprAva;
                avaImg.SetNativeSize();
                farmeImg.sprite = GameManager.Instance.uIControl.sprFrameItemShop[3];
                break;
        }
        CheckPrice();
    }
    /// <summary>
    /// Re-evaluates affordability each time the row becomes active, since balances may have changed
    /// while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        CheckPrice();
    }
    /// <summary>
    /// Sets the button to its enabled or greyed look and returns whether the row can be bought now.
    /// Gold rows compare the price with Profit and seed rows with Seed; rows with no item record,
    /// or with any other state, count as buyable.
    /// </summary>
    public bool CheckPrice()
    {
        if (this.gameObject.activeSelf)
        {
            if (structItem != null)
            {
                // Switches on the record's own state, not on stateBase.
                switch (structItem.state)
                {
                    case BaseItem.State.gold:
                        if (structItem.price <= GameManager.Instance.Profit)
                        {
                            bt.interactable = true;
                            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
                            coinImg.color = new Color(1, 1, 1, 1);
                            priceTxt.color = new Color32(62, 62, 62, 255);
                            return true;
                        }
                        else
                        {
                            // Greyed look: the button is disabled, uses the second button sprite,
                            // and shows a half-transparent icon with price text at alpha 122 of
                            // 255.
                            bt.interactable = false;
                            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[1];
                            coinImg.color = new Color(1, 1, 1, 0.5f);
                            priceTxt.color = new Color32(62, 62, 62, 122);
                            return false;
                        }
                    case BaseItem.State.seed:
                        if (structItem.price <= GameManager.Instance.Seed)
                        {
                            bt.interactable = true;
                            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
                            coinImg.color = new Color(1, 1, 1, 1);
                            priceTxt.color = new Color32(62, 62, 62, 255);
                            return true;
                        }
                        else
                        {
                            bt.interactable = false;
                            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[1];
                            coinImg.color = new Color(1, 1, 1, 0.5f);
                            priceTxt.color = new Color32(62, 62, 62, 122);
                            return false;
                        }
                }
            }
            bt.interactable = true;
            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
            coinImg.color = new Color(1, 1, 1, 1);
            priceTxt.color = new Color32(62, 62, 62, 255);
            return true;
        }
        else
        {
            // An inactive row is reset to the enabled look and reported as buyable, so false only
            // ever means an active gold or seed row the player cannot afford.
            bt.interactable = true;
            btImg.sprite = GameManager.Instance.uIControl.btShopSpr[0];
            coinImg.color = new Color(1, 1, 1, 1);
            priceTxt.color = new Color32(62, 62, 62, 255);
            return true;
        }
    }
    /// <summary>
    /// Performs the purchase in the currency of the last Init. Gold and seed rows re-check the
    /// balance here as well, so a click does nothing when the balance is too low.
    /// </summary>
    public void Buy()
    {
        switch (stateBase)
        {
            case BaseItem.State.gold:
                if (structItem.price <= GameManager.Instance.Profit)
                {
                    GameManager.Instance.buyItemGold(structItem);
                    GameManager.Instance.audioControl.BuyGold();
                }
                break;
            case BaseItem.State.seed:
                if (structItem.price <= GameManager.Instance.Seed)
                {
                    // Seed / price below 2 means the price is more than half of the held seeds.
                    // With 150 seeds, a 100-seed item gives 1.5 and takes the BuyItemSeedOver50
                    // path; with 300 seeds it gives 3 and takes the normal buyItemSeed path.
                    if (GameManager.Instance.Seed / structItem.price < 2)
                    {
                        GameManager.Instance.audioControl.Discover(0);
                        GameManager.Instance.BuyItemSeedOver50(structItem);
                    }
                    else
                    {
                        GameManager.Instance.buyItemSeed(structItem);
                        GameManager.Instance.audioControl.BuySeed();
                    }
                }
                break;
            case BaseItem.State.gem:
                // An affordable gem item is bought by its type id and its name is stored in
                // nameCashClick. Otherwise the gem-shortage screen opens and the click is logged
                // with a _no_cash suffix.
                if (v.basePrice <= GameManager.Instance.Gem)
                {
                    GameManager.Instance.BuyItemGem(v.idTypeItem);
                    GameManager.Instance.nameCashClick = v.name;
                }
                else
                {
                    GameManager.Instance.OpenThieuGem();
                    GameManager.Instance.LogEventClickTabCash(v.name, v.name + "_no_cash");
                }
                break;
            case BaseItem.State.iap:
                // Each IAP type id from 33 to 38 maps to one store product id and one analytics
                // label; any other id does nothing.
                switch (v.idTypeItem)
                {
                    case 33:
                        IapControl.Instance.BuyProductID("cattray");
                        GameManager.Instance.LogEventClickTabIap("Cat_Tray");
                        break;
                    case 34:
                        IapControl.Instance.BuyProductID("dogbowl");
                        GameManager.Instance.LogEventClickTabIap("Valise_Cash");
                        break;
                    case 35:
                        IapControl.Instance.BuyProductID("fishtank");
                        GameManager.Instance.LogEventClickTabIap("Gum_Cash");
                        break;
                    case 36:
                        IapControl.Instance.BuyProductID("foxtank");
                        GameManager.Instance.LogEventClickTabIap("Drone_Cash");
                        break;
                    case 37:
                        IapControl.Instance.BuyProductID("pony");
                        GameManager.Instance.LogEventClickTabIap("Bin_Cash");
                        break;
                    case 38:
                        IapControl.Instance.BuyProductID("planet");
                        GameManager.Instance.LogEventClickTabIap("Car_Cash");
                        break;
                }
                break;
        }
    }
}
