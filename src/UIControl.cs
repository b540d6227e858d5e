/*
 * The HUD and panels that GameManager drives: counters, buttons, popups, mission and calendar
 * widgets and the sprites they swap. ShowNoti shows a short notice that hides itself after two
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
    public Text ProfitTxt, ProfitinShopTxt, gemTxt, geminShopTxt, seedTxt, seedinShopTxt, powerSeedTxt, powerSeedBonusTxt;
    public Text txtProfitsPerSeconds, txtCountNotiBox, txtCountProductUnlock, txtCountHarvest, txtScaleHarvest, txtConfirmToMarket;
    public Text missionTxt, txtTut, txtTut2, txtMonth, txtTimeRainBow, txtTimeHigh, txtHigh, txtEndHigh, txtAskLoa, txtAskRain;
    public Text loaTimeTxt, loaTimeOnAskTxt, rainTimeTxt, rainTimeOnAskTxt, timeThungRactxt, timeHarvestTxt, totalSeedReset;
    public Text txtGreenTrash, txtSupperTrash, statsCropTxt, statsGoldTxt, statsHarvestTxt, statsLevelTxt, scale28, notiTxt;
    public GameObject obj, gameplayObj, uiGem, uiZigg, uiSeed, uiProfitPerSecond, btnBox, btnShopItem, btnUpgrade, btndailyBonus;
    public GameObject btnSetting, btnHighObj, btnLoaObj, btnRainObj, btnResetObj, btnMissionObj, handMoveObj, highObj, resetObj;
    public GameObject confirmGemObj, confirmMarketObj, confirmSeedObj, dailyBonusObj, greenDailyMission, redDailyMission;
    public GameObject redCheckUpgrade, notiRedDailyBonus, loaAskObj, loaCountObj, loaCountObjAsk, rainAskObj, rainCountObj;
    public GameObject rainCountObjOnAsk, missionObj, offRewardObj, onRewardObj, panelExitGame, panelFeedBack, saleBt, seedInfo;
    public GameObject settingObj, statsObj, thankIap, thieuGemObj, vipOfferbtn, notiObj;
    public GameObject[] collectedDaily;
    public Image missionImg, imgUpgradeBt, upgradeTypeTxt, rainbowImg, loadingThungRac, ava28, bg28, frame28, notiImg;
    public Image[] imgRainbow;
    public Sprite likeSpr;
    /// <summary>
    /// ShowNoti(int) reads btShopSpr[0] and btShopSpr[1], so this array needs at least two entries.
    /// </summary>
    public Sprite[] missionIcon, boxSpr, btShopSpr, checkRainbowSpr, claimSpr, frameMissionSpr, rainbowSpr, sprFrameItemShop;
    public Sprite[] sprIconItmeShop, sprUpgradeBt, upgradeTypeSpr;
    public Animator animNV1, animNV2;
    public Animation txtMissionAnim, animObj, btnClaimDailyBonus, endHarvest, endHighObj, levelUpObj;
    public Transform tomorrow;
    public Button rainBowBt;
    public Toggle toggleGem, togleHome;
    public Slider musicSlider, soundSlider;
    public RectTransform rectCotent;
    public ButtonTutorial buttonTur;
    public ExpControl expControl;
    public ItemOpenBox itemOpenBox;
    public ItemOpenBoxGold itemOpenBoxGold;
    public MissionUIControl[] missionUI;

    /// <summary>
    /// Notice after a purchase: 0 for seeds, 1 for gold.
    /// </summary>
    public void ShowNoti(int type)
    {
        // Type 0 takes btShopSpr[1] and "Seed spent"; any other value, not only 1, takes
        // btShopSpr[0] and "Gold spent".
        ShowNoti(type == 0 ? btShopSpr[1] : btShopSpr[0], type == 0 ? "Seed spent" : "Gold spent", 0);
    }

    public void ShowNoti(Sprite spr, string txt, int type)
    {
        // notiImg, notiTxt and notiObj must be assigned in the inspector before any notice is
        // shown, since ShowNoti writes to them directly.
        notiImg.sprite = spr;
        notiTxt.text = txt;
        notiObj.SetActive(true);
        // Stopping by name before starting again restarts the two-second timer, so a second notice
        // shown one second after the first still stays up for two full seconds instead of being
        // hidden after one. Unity's StopCoroutine with a string stops only coroutines started with
        // that string, so both calls must use the name.
        StopCoroutine("HideNoti");
        StartCoroutine("HideNoti");
    }

    /// <summary>
    /// The coroutine runs on this component, so deactivating its GameObject stops the timer, and
    /// notiObj then stays as it was until the next notice.
    /// </summary>
    IEnumerator HideNoti()
    {
        yield return new WaitForSeconds(2);
        notiObj.SetActive(false);
    }
}
