/*
 * Runs a shop panel of decorations grouped in threes, whose ids share a prefix and end in 1, 2 or
 * 3. unlockDecoration holds 0 for not owned, 1 for owned but not shown, and 2 for the one on
 * display. buy spends gems on a 0 entry or picks a 1 entry, sets it to 2, and drops any sibling at
 * 2 back to 1, hiding its object. OnEnable redraws every button from the stored states.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCar : MonoBehaviour
{
    public Text[] txtBtBuy;
    public Image[] imgBtnBuy;
    public Image[] imgColorBtnBuy;
    public Sprite[] sprBtnBuy;
    /// <summary>
    /// Decoration ids read by OnEnable, one per button; it needs at least txtBtBuy.Length entries.
    /// </summary>
    public string[] name;
    string nameclass;
    string nameclass1;
    string nameclass2;
    /// <summary>
    /// The decoration being bought and its two siblings in the same group.
    /// </summary>
    ListDecoration decorationSelected;
    ListDecoration decorationSelect1;
    ListDecoration decorationSelect2;
    /// <summary>
    /// Buys or selects decoration id and updates the three buttons, which are addressed by each
    /// decoration's index, not by position in name.
    /// </summary>
    public void buy(string id)
    {
        decorationSelected = GameManager.Instance.GetBaseDecoration(id);
        // Drops the last character of the id to get the group prefix; an id "tuong2" gives
        // "tuong".
        nameclass = decorationSelected.id.Substring(0, decorationSelected.id.Length - 1);
        // index 0, 1 or 2 picks the two other suffixes; index 1, for example, gives the siblings
        // prefix + "1" and prefix + "3". Any other index leaves the siblings from the previous
        // call in place.
        switch (decorationSelected.index)
        {
            case 0:
                nameclass1 = nameclass + "2";
                nameclass2 = nameclass + "3";
                decorationSelect1 = GameManager.Instance.GetBaseDecoration(nameclass1);
                decorationSelect2 = GameManager.Instance.GetBaseDecoration(nameclass2);
                break;
            case 1:
                nameclass1 = nameclass + "1";
                nameclass2 = nameclass + "3";
                decorationSelect1 = GameManager.Instance.GetBaseDecoration(nameclass1);
                decorationSelect2 = GameManager.Instance.GetBaseDecoration(nameclass2);
                break;
            case 2:
                nameclass1 = nameclass + "1";
                nameclass2 = nameclass + "2";
                decorationSelect1 = GameManager.Instance.GetBaseDecoration(nameclass1);
                decorationSelect2 = GameManager.Instance.GetBaseDecoration(nameclass2);
                break;
        }
        // State 0 needs enough gems: the price is taken from Gem and added to CashSpend before the
        // decoration is shown and marked 2.
        if (decorationSelected.unlockDecoration == 0)
        {
            if (GameManager.Instance.Gem >= decorationSelected.priceDecoration)
            {
                GameManager.Instance.Gem -= decorationSelected.priceDecoration;
                GameManager.Instance.CashSpend += decorationSelected.priceDecoration;
                decorationSelected.unlockDecoration = 2;
                imgBtnBuy[decorationSelected.index].gameObject.SetActive(false);
                txtBtBuy[decorationSelected.index].text = "Selected";
                imgColorBtnBuy[decorationSelected.index].sprite = sprBtnBuy[0];
                GameManager.Instance.ShowGameObjectDecoration(id);
                GameManager.Instance.LogEventBuyDecoration("Buy_"+ decorationSelected.nameDecoration);
                // Only a sibling currently at 2 is switched back to 1 and hidden; a sibling at 0
                // keeps its price button.
                switch (decorationSelect1.unlockDecoration)
                {
                    case 2:
                        decorationSelect1.unlockDecoration = 1;
                        imgBtnBuy[decorationSelect1.index].gameObject.SetActive(false);
                        txtBtBuy[decorationSelect1.index].text = "Select";
                        imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration(nameclass1);
                        break;
                  
                }
                switch (decorationSelect2.unlockDecoration)
                {
                    case 2:
                        decorationSelect2.unlockDecoration = 1;
                        imgBtnBuy[decorationSelect2.index].gameObject.SetActive(false);
                        txtBtBuy[decorationSelect2.index].text = "Select";
                        imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                        GameManager.Instance.HideGameObjectDecoration(nameclass2);
                        break;
                    
                }
                // Buying in the "tuong" group also hides GameManager.tuong; the select-only branch
                // below does not.
                if (nameclass == "tuong")
                {
                    GameManager.Instance.tuong.SetActive(false);
                    
                }
            }
            else
            {
                // With too few gems, this opens the gem-shortage screen, logs a _No_Cash event and
                // closes this panel.
                GameManager.Instance.OpenThieuGem();
                GameManager.Instance.LogEventBuyDecoration("Buy_" + decorationSelected.nameDecoration + "_No_Cash");
                this.gameObject.SetActive(false);
            }
        }
        else if (decorationSelected.unlockDecoration ==1)
        {
            // State 1 is already owned, so it is selected without any charge; a decoration already
            // at 2 matches neither branch and nothing changes.
            decorationSelected.unlockDecoration = 2;
            imgBtnBuy[decorationSelected.index].gameObject.SetActive(false);
            txtBtBuy[decorationSelected.index].text = "Selected";
            imgColorBtnBuy[decorationSelected.index].sprite = sprBtnBuy[0];
            GameManager.Instance.ShowGameObjectDecoration(id);
            switch (decorationSelect1.unlockDecoration)
            {
                case 2:
                    decorationSelect1.unlockDecoration = 1;
                    imgBtnBuy[decorationSelect1.index].gameObject.SetActive(false);
                    txtBtBuy[decorationSelect1.index].text = "Select";
                    imgColorBtnBuy[decorationSelect1.index].sprite = sprBtnBuy[1];
                    GameManager.Instance.HideGameObjectDecoration(nameclass1);
                    break;
               
            }
            switch (decorationSelect2.unlockDecoration)
            {
                case 2:
                    decorationSelect2.unlockDecoration = 1;
                    imgBtnBuy[decorationSelect2.index].gameObject.SetActive(false);
                    txtBtBuy[decorationSelect2.index].text = "Select";
                    imgColorBtnBuy[decorationSelect2.index].sprite = sprBtnBuy[1];
                    GameManager.Instance.HideGameObjectDecoration(nameclass2);
                    break;
               
            }
            
        }
    }
    /// <summary>
    /// Redraws each button from its stored state: 0 shows the price with the buy image, 2 shows
    /// Selected, and any other value shows Select.
    /// </summary>
    private void OnEnable()
    {
        for(int i=0;i<txtBtBuy.Length;i++)
        {
            ListDecoration decoration = GameManager.Instance.GetBaseDecoration(name[i]);
            switch (decoration.unlockDecoration)
            {
                case 0:
                    imgBtnBuy[decoration.index].gameObject.SetActive(true);
                    txtBtBuy[decoration.index].text = decoration.priceDecoration.ToString();
                    imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[1];
                    break;
                case 2:
                    imgBtnBuy[decoration.index].gameObject.SetActive(false);
                    txtBtBuy[decoration.index].text = "Selected";
                    imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[0];
                    break;
                default:
                    imgBtnBuy[decoration.index].gameObject.SetActive(false);
                    txtBtBuy[decoration.index].text = "Select";
                    imgColorBtnBuy[decoration.index].sprite = sprBtnBuy[1];
                    break;
            }
        }
    }
   
}
