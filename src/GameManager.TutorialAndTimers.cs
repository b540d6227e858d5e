/*
 * Runs the tutorial missions, the timed boosts, the trash-bin and market trip, the swipe trail,
 * the harvest count-up, number formatting and lookups by id. CloseGetOffLine reads
 * dataConfig.indexTur to set the HUD and mission panel, then points uIControl.buttonTur at a
 * target with a callback that grants a reward, advances indexTur and often re-points buttonTur for
 * the next tap. Each boost countdown is its own coroutine that ticks once a second on a shared
 * TimeSpan field and restarts itself until zero, then resets its multiplier and recomputes
 * production through productControl and ShowProfitsPerSeconds. GetTextUnit formats every money
 * label.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Works in two passes keyed on dataConfig.indexTur. The first switch sets which HUD pieces
    /// show and fills the mission panel. The second switch arms the tutorial pointer. Steps 0 to 4
    /// hide the gem, zigg, profit-per-second and seed HUD, and steps 5 to 10 show them. The daily
    /// bonus and settings buttons stay hidden through step 10 and are only turned on inside step
    /// 10's final callback. Past step 10 no case matches in either switch, so nothing here changes.
    /// </summary>
    public void CloseGetOffLine()
    {
        isCloseOffline = true;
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
                // The mission image's parent is the panel that holds icon and text, so activating
                // it makes the whole mission box visible.
                uIControl.missionImg.transform.parent.gameObject.SetActive(true);
                uIControl.missionImg.sprite = uIControl.missionIcon[0];
                // Mission icons can differ in pixel size, so the Image is resized to match the
                // newly assigned sprite.
                uIControl.missionImg.SetNativeSize();
                uIControl.animNV1.Play("in");
                uIControl.txtTut.text = "Hi Boss! I'm Lora. Let's plant your first crop.";
                uIControl.missionTxt.text = "Plant a California Kush";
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
                // Plays the mission text animation so the player notices the new goal when
                // resuming at this step.
                uIControl.txtMissionAnim.Play();
                uIControl.missionImg.sprite = uIControl.missionIcon[0];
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
                uIControl.missionTxt.text = "Upgrade 5 California Kush.\nReward : 100 gold";
                // Step 2 is the first step that enables the upgrade button, because its mission is
                // upgrading.
                uIControl.btnUpgrade.SetActive(true);
                uIControl.animNV1.Play("in");
                uIControl.txtTut.text = "Upgrade your crop to increase profit, tap or hold to upgrade.";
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
                uIControl.missionTxt.text = "Unlock Second Plot.\nReward : 500 gold.";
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
                // At step 4 the first guide character is sent out, leaving only the mission panel
                // to drive the player.
                uIControl.animNV1.Play("out");
                uIControl.missionTxt.text = "Collect 1000 Gold. Remember to Upgrade!\nReward : 1000 gold!";
                break;
            case 5:
                // From step 5 on, the main HUD and shop are shown, because step 4's advance
                // reveals them.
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
                uIControl.missionTxt.text = "Automatic California Kush Production.\nReward : 50.K gold";
                break;
            case 6:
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
                uIControl.missionTxt.text = "Active the watering\nReward : 50.K gold";
                break;
            case 7:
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
                // Entering step 8 credits 50000 gold straight away: listGroundData.profit is set
                // to Profit plus 50000, and both profit labels are rewritten with the same sum.
                // runInitCoin is then started, as after most credits in this method.
                listGroundData.profit = Profit + 50000;
                uIControl.ProfitTxt.text = GetTextUnit(Profit + 50000);
                uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 50000);
                StartCoroutine(runInitCoin());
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
                // Step 10 keeps whatever mission sprite is already set and only changes the text.
                uIControl.missionTxt.text = "Unlock plot 6 to go to the Center City!";
                break;
        }

        // When dataConfig.x5Offline is set, the Drone is shown before the tutorial pointer is
        // armed, as OutEndHarvest does.
        if (dataConfig.x5Offline)
        {
            Drone.gameObject.SetActive(true);
        }

        // Each case calls buttonTur.Init with a target transform and an Action. Callbacks that
        // call Init again chain a multi-tap sequence, so the player must tap the targets in order
        // before indexTur advances.
        switch (dataConfig.indexTur)
        {
            case 0:
                // Step 0 is a two-tap chain: the first plot unlocks, then the first crop choice is
                // picked. Only then does indexTur become 1. A swipe-hand hint is placed on plot 0
                // and destroyed after 4 seconds.
                uIControl.buttonTur.Init(positionGround[0], () =>
                {
                    uIControl.animNV1.Play("out");
                    productControl[0].OnClickLock();
                    uIControl.buttonTur.Init(choseProductControl.itemChoseProducts[0].transform, () =>
                    {
                        uIControl.animNV1.Play("out");
                        choseProductControl.itemChoseProducts[0].ClickMe();
                        uIControl.txtMissionAnim.Play();
                        uIControl.missionImg.sprite = uIControl.missionIcon[0];
                        uIControl.missionTxt.text = "Collect 10 gold.\nReward : 10 gold.";
                        dataConfig.indexTur = 1;
                        audioControl.misionSource.Play();
                        uIControl.handMoveObj.SetActive(true);
                        uIControl.handMoveObj.transform.position = positionGround[0].position;
                        uIControl.animNV1.Play("in");
                        uIControl.txtTut.text =
                            "The plant will generate money for you, all you have to do is swipe.";
                        Destroy(uIControl.handMoveObj, 4f);
                    });
                });
                break;
            case 1:
                // Resuming at step 1 only replays the swipe hint over plot 0, again destroyed
                // after 4 seconds.
                uIControl.handMoveObj.SetActive(true);
                uIControl.handMoveObj.transform.position = positionGround[0].position;
                Destroy(uIControl.handMoveObj, 4f);
                break;
            case 2:
                // The pointer's first child is mirrored on X so it faces the upgrade button. The
                // callback sets the scale back to 1 before upgrading.
                uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
                uIControl.buttonTur.Init(uIControl.btnUpgrade.transform, () =>
                {
                    uIControl.buttonTur.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                    UpGradeButton();
                    uIControl.animNV1.Play("in");
                    uIControl.txtTut.text =
                        "Upgrade your crop to increase profit, tap or hold to upgrade.";
                });
                break;
            case 3:
                // Step 3 arms the pointer only when Profit exceeds the unlock price of plot index
                // 1. Otherwise this call does nothing and the check waits for the next call of
                // this method.
                if (Profit > priceUnlock[1])
                {
                    uIControl.animNV1.Play("in");
                    uIControl.txtTut.text =
                        "Now keep on harvest and advance to your next crop.";
                    uIControl.buttonTur.Init(positionGround[1], () =>
                    {
                        audioControl.misionSource.Play();
                        productControl[1].OnClickLock();
                        // Unlocking the second plot pays a 500 gold reward and moves the tutorial
                        // to step 4.
                        listGroundData.profit = Profit + 500;
                        uIControl.ProfitTxt.text = GetTextUnit(Profit + 500);
                        uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 500);
                        StartCoroutine(runInitCoin());
                        dataConfig.indexTur = 4;
                        Debug.Log(listGroundData.profit);
                        uIControl.animNV1.Play("out");
                        uIControl.missionTxt.text =
                            "Collect 1000 Gold. Remember to Upgrade!\nReward : 1000 gold!";
                        uIControl.txtMissionAnim.Play();
                    });
                }

                break;
            case 4:
                // At 1000 gold or more, step 4 advances to 5 before any tap and reveals the HUD.
                // It then chains a tap on the shop button and a tap on the first shop item.
                if (Profit >= 1000)
                {
                    dataConfig.indexTur = 5;
                    uIControl.missionTxt.text = "Automatic California Kush Production.\nReward : 50.K gold";
                    uIControl.txtMissionAnim.Play();
                    uIControl.uiGem.SetActive(true);
                    uIControl.uiZigg.SetActive(true);
                    uIControl.uiProfitPerSecond.SetActive(true);
                    uIControl.uiSeed.SetActive(true);
                    uIControl.btnBox.SetActive(true);
                    uIControl.btnShopItem.SetActive(true);
                    uIControl.animNV2.Play("in");
                    uIControl.txtTut2.text =
                        "This is Shop you can upgrade your reseach here.";
                    uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                    {
                        OpenShop(0);
                        // The text object is switched off and on again so its enable-time
                        // behaviour runs again for the new message.
                        uIControl.txtTut2.gameObject.SetActive(false);
                        uIControl.txtTut2.gameObject.SetActive(true);
                        uIControl.txtTut2.text =
                            "Buy the automatic research so your plant with automatically generate money without stopping.";
                        uIControl.buttonTur.Init(itemShopNormal[0].transform, () =>
                        {
                            audioControl.misionSource.Play();
                            itemShopNormal[0].Buy();
                            dataConfig.indexTur = 6;
                            // Buying from this path also shows the rain and loa buttons. Case 5's
                            // copy of this chain does not set them active.
                            uIControl.btnRainObj.SetActive(true);
                            uIControl.btnLoaObj.SetActive(true);
                            uIControl.missionTxt.text = "Active the watering\nReward : 50.K gold";
                            uIControl.txtMissionAnim.Play();
                        });
                    });
                }

                break;
            // Resuming at step 5 replays the shop chain from case 4, without the HUD reveal that
            // the first switch already did for step 5.
            case 5:
                uIControl.animNV2.Play("in");
                uIControl.txtTut2.text = "This is Shop you can upgrade your reseach here.";
                uIControl.buttonTur.Init(uIControl.btnShopItem.transform, () =>
                {
                    OpenShop(0);
                    uIControl.txtTut2.gameObject.SetActive(false);
                    uIControl.txtTut2.gameObject.SetActive(true);
                    uIControl.txtTut2.text =
                        "Buy the automatic research so your plant with automatically generate money without stopping.";
                    uIControl.buttonTur.Init(itemShopNormal[0].transform, () =>
                    {
                        audioControl.misionSource.Play();
                        itemShopNormal[0].Buy();
                        dataConfig.indexTur = 6;
                        uIControl.missionTxt.text = "Active the watering\nReward : 50.K gold";
                        uIControl.txtMissionAnim.Play();
                    });
                });
                break;
            case 6:
                uIControl.animNV2.Play("in");
                uIControl.txtTut2.text =
                    "This is the pump, it help with watering the crops, Double your crop producivity.";
                // Step 6 is a single tap on the rain button. It runs RainClick, credits 50000 gold
                // and moves to step 7 with the 100k goal.
                uIControl.buttonTur.Init(uIControl.btnRainObj.transform, () =>
                {
                    RainClick();
                    audioControl.misionSource.Play();
                    dataConfig.indexTur = 7;
                    listGroundData.profit = Profit + 50000;
                    uIControl.ProfitTxt.text = GetTextUnit(Profit + 50000);
                    uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 50000);
                    StartCoroutine(runInitCoin());
                    uIControl.txtMissionAnim.Play();
                    uIControl.txtTut2.text =
                        "There you have it, this will help get 100k, gold much easier.";
                    uIControl.missionTxt.text = "Collect 100k Gold. Remember to Upgrade!\nReward : 100.K gold";
                });
                break;
            case 7:
                // At 100000 gold or more, step 7 moves to step 8 and shows the btnHighObj button.
                // Tapping it moves to step 9 and calls CallToHigh.
                if (Profit >= 100000)
                {
                    dataConfig.indexTur = 8;
                    uIControl.missionTxt.text = "Make Party!\nReward : 20.M gold";
                    uIControl.txtMissionAnim.Play();
                    uIControl.btnHighObj.SetActive(true);
                    uIControl.buttonTur.Init(uIControl.btnHighObj.transform, () =>
                    {
                        audioControl.misionSource.Play();
                        uIControl.missionTxt.text = "Unlock plot 5 !\nReward : 1.56B gold";
                        uIControl.txtMissionAnim.Play();
                        dataConfig.indexTur = 9;
                        CallToHigh();
                    });
                }

                break;
            case 8:
                uIControl.txtTut2.text =
                    "The Light will double your harvest profits.";
                // Resuming at step 8 arms the same button. Its callback credits 2e+7 gold, ends at
                // step 9 and calls CallToHigh.
                uIControl.buttonTur.Init(uIControl.btnHighObj.transform, () =>
                {
                    uIControl.animNV2.Play("out");
                    audioControl.misionSource.Play();
                    dataConfig.indexTur = 7;
                    listGroundData.profit = Profit + 2e+7;
                    uIControl.ProfitTxt.text = GetTextUnit(Profit + 2e+7);
                    uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 2e+7);
                    uIControl.missionTxt.text = "Unlock plot 5 !\nReward : 1.56B gold";
                    uIControl.txtMissionAnim.Play();
                    dataConfig.indexTur = 9;
                    CallToHigh();
                });
                break;
            case 9:
                // Step 9 requires both Profit above the unlock price of plot index 4 and
                // StateGame.normal, so it is not armed while another state, such as the market
                // trip, is running.
                if (Profit > priceUnlock[4] && stateGame == StateGame.normal)
                {
                    audioControl.misionSource.Play();
                    uIControl.buttonTur.Init(positionGround[4], () =>
                    {
                        productControl[4].OnClickLock();
                        dataConfig.indexTur = 10;
                        // The plot-5 reward of 1.56e+9 is added to profit, and the labels show the
                        // same total.
                        listGroundData.profit = Profit + 1.56e+9;
                        uIControl.ProfitTxt.text = GetTextUnit(Profit + 1.56e+9);
                        uIControl.ProfitinShopTxt.text = GetTextUnit(Profit + 1.56e+9);
                        StartCoroutine(runInitCoin());
                        uIControl.missionTxt.text = "Unlock plot 6 !";
                        uIControl.txtMissionAnim.Play();
                        uIControl.animNV1.Play("in");
                        uIControl.txtTut.text =
                            "Wow ! you unlock plot 5 and reward 1.56B. Let's get 1.57B and advance to next crop.";
                        // hideGameObject is started on the first guide animator after its message
                        // is shown.
                        StartCoroutine(hideGameObject(uIControl.animNV1));
                    });
                }

                break;
            case 10:
                // Step 10 waits until dataConfig.indexOpenLastGround reaches 6 or more. Its
                // callback calls ResetObj, turns on the daily bonus and settings, sets step 11 and
                // hides the mission panel, which ends the tutorial.
                if (dataConfig.indexTur == 10 && dataConfig.indexOpenLastGround >= 6)
                {
                    audioControl.misionSource.Play();
                    uIControl.buttonTur.Init(Instance.uIControl.btnResetObj.transform, () =>
                    {
                        audioControl.misionSource.Play();
                        ResetObj();
                        uIControl.btndailyBonus.gameObject.SetActive(true);
                        uIControl.btnSetting.gameObject.SetActive(true);
                        Instance.dataConfig.indexTur = 11;
                        uIControl.missionTxt.transform.parent.gameObject.SetActive(false);
                    });
                }

                break;
        }
    }

    /// <summary>
    /// Closes the harvest result popup and brings back the gameplay UI. MoveCountHarvest calls it
    /// when its count-up finishes. The Drone is shown again only when x5Offline is set.
    /// </summary>
    public void OutEndHarvest()
    {
        phaogiay.Stop();
        uIControl.endHarvest.Play("popuoout");
        uIControl.gameplayObj.SetActive(true);
        uIControl.obj.SetActive(true);
        if (dataConfig.x5Offline)
        {
            Drone.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counts the harvest label from 0% up to Seed*2 percent over 60 fixed-update steps after a 0.6
    /// s pause. Each step adds one sixtieth. For example, with Seed 30 the target is 60 and each
    /// step adds 1, so the label reads 1%, 2% and so on up to 60%.
    /// </summary>
    IEnumerator MoveCountHarvest()
    {
        uIControl.txtScaleHarvest.text = "0%";
        yield return new WaitForSeconds(0.6f);
        double shownPercent = 0;
        for (int i = 0; i < 60; i++)
        {
            yield return new WaitForFixedUpdate();
            shownPercent += Seed * 2 / 60;
            uIControl.txtScaleHarvest.text = GetTextUnit(shownPercent) + "%";
            // InitSeed is called once per step with the third child of the label's parent, so it
            // runs 60 times per harvest.
            InitSeed(uIControl.txtScaleHarvest.transform.parent.GetChild(2));
        }

        // The final label is written from Seed*2 directly rather than from the running sum, so the
        // shown total matches the target exactly.
        uIControl.txtScaleHarvest.text = GetTextUnit(Seed * 2) + "%";
        yield return new WaitForSeconds(0.2f);
        OutEndHarvest();
    }

    /// <summary>
    /// Each frame this moves the swipe trail to the pointer, toggles it on press and release, opens
    /// the exit panel on Escape, and forwards the trash button's state.
    /// </summary>
    private void Update()
    {
        // Input.mousePosition has z 0, so the world point lands on the camera's depth. The next
        // line forces z to 0 to put the trail on the 2D play plane.
        trailObj.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        trailObj.transform.position = new Vector3(trailObj.transform.position.x, trailObj.transform.position.y, 0);
        if (Input.GetMouseButtonDown(0))
        {
            trailObj.gameObject.SetActive(true);
            // The trail is cleared on press so no streak is drawn from where the previous swipe
            // ended to the new touch point.
            trailObj.Clear();
        }

        if (Input.GetMouseButtonUp(0))
        {
            trailObj.gameObject.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the exit panel. Pressing it again while the panel is open does
            // nothing.
            if (!uIControl.panelExitGame.activeInHierarchy)
            {
                uIControl.panelExitGame.SetActive(true);
            }
        }

        // While the trash button is pressed or held, holdThungRac runs every frame. On release,
        // clickUpThungRac runs once. Both are ignored outside StateGame.normal.
        if (btnThungRac.CurrentState == touchButton.ButtonState.Held ||
            btnThungRac.CurrentState == touchButton.ButtonState.PressedDown)
        {
            if (stateGame == StateGame.normal)
            {
                holdThungRac();
            }
        }

        if (btnThungRac.CurrentState == touchButton.ButtonState.Released)
        {
            if (stateGame == StateGame.normal)
            {
                clickUpThungRac();
            }
        }
    }

    /// <summary>
    /// Each call moves one count from countRes to deCountRes. Once countRes is zero or below, the
    /// market confirmation opens with GetSeedReset formatted by GetTextUnit. Every further call at
    /// or below zero shows it again.
    /// </summary>
    public void ThungCallBack()
    {
        countRes--;
        deCountRes++;
        if (countRes <= 0)
        {
            uIControl.confirmMarketObj.SetActive(true);
            uIControl.txtConfirmToMarket.text = GetTextUnit(GetSeedReset());
            audioControl.Discover(0);
        }
    }

    /// <summary>
    /// Accepting the market trip hides the confirmation, plays the sounds and starts the "xeout"
    /// animation on animXe.
    /// </summary>
    public void ConfirmMarket()
    {
        uIControl.confirmMarketObj.SetActive(false);
        audioControl.Oto(1);
        audioControl.OpenButtonNormal();
        animXe.Play("xeout");
    }

    /// <summary>
    /// Returns from the market: the panels are restored, sprProfitXe's sprite is cleared, and each
    /// plot either replays its "Appear" animation and returns to normal or re-checks its lock.
    /// </summary>
    public void OutMarket()
    {
        uIControl.confirmMarketObj.SetActive(false);
        uIControl.obj.SetActive(true);
        uIControl.gameplayObj.SetActive(true);
        sprProfitXe.sprite = null;
        for (int i = 0; i < productControl.Length; i++)
        {
            // stateGame is set inside the loop, so with an empty productControl array the state is
            // left unchanged.
            stateGame = StateGame.normal;
            if (productControl[i].groundSpr.animator != null)
            {
                productControl[i].groundSpr.animator.Play("Appear");
                productControl[i].changeToNormal();
            }
            else
            {
                productControl[i].CheckLock();
            }
        }
    }

    /// <summary>
    /// One tick of the rain boost. It waits 1 s, subtracts oneSeconds, then either ends the boost
    /// or redraws the timers and schedules the next tick.
    /// </summary>
    private IEnumerator CountDownCloud()
    {
        yield return new WaitForSeconds(1);
        timeCountCloud = timeCountCloud.Subtract(oneSeconds);
        if (timeCountCloud.TotalSeconds <= 0)
        {
            // On expiry the timer is clamped to zero, both counters are hidden and scaleCloud goes
            // back to 1. Every plot then recomputes its profit so the removed multiplier shows in
            // the per-second total.
            timeCountCloud = TimeSpan.Zero;
            uIControl.rainCountObj.SetActive(false);
            uIControl.rainCountObjOnAsk.SetActive(false);
            scaleCloud = 1;
            voiPhunNuoc.active = false;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }

            ShowProfitsPerSeconds();
        }
        else
        {
            // The badge reads "x4" only when dataConfig.scaleCloud is exactly 4, and "x2" for any
            // other value.
            if (dataConfig.scaleCloud != 4)
            {
                uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
            }
            else
            {
                uIControl.rainCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
            }

            // The label uses the Hours component, which leaves out whole days. For example, 90
            // seconds left shows "00:01:30".
            uIControl.rainTimeTxt.text = timeCountCloud.Hours.ToString("00") + ":" +
                                         timeCountCloud.Minutes.ToString("00") + ":" +
                                         timeCountCloud.Seconds.ToString("00");
            uIControl.rainTimeOnAskTxt.text = timeCountCloud.Hours.ToString("00") + ":" +
                                              timeCountCloud.Minutes.ToString("00") + ":" +
                                              timeCountCloud.Seconds.ToString("00");
            voiPhunNuoc.active = true;
            maybom.active = true;
            // Restarting by string name lets a caller end the chain with
            // StopCoroutine("CountDownCloud"). Starting it a second time would run two chains and
            // tick twice per second.
            StartCoroutine("CountDownCloud");
        }
    }

    /// <summary>
    /// The loa boost works like the rain countdown: one tick per second, the "x2" or "x4" badge
    /// from dataConfig.scaleLoa, and self-restart by name. On expiry it resets scaleLoa to 1, turns
    /// loaTivi.loaBat off and recomputes every plot's profit.
    /// </summary>
    private IEnumerator CountDownLoa()
    {
        yield return new WaitForSeconds(1);
        timeCountLoa = timeCountLoa.Subtract(oneSeconds);
        if (timeCountLoa.TotalSeconds <= 0)
        {
            timeCountLoa = TimeSpan.Zero;
            uIControl.loaCountObj.SetActive(false);
            uIControl.loaCountObjAsk.SetActive(false);
            scaleLoa = 1;
            loaTivi.loaBat = false;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetProfit();
            }

            ShowProfitsPerSeconds();
        }
        else
        {
            if (dataConfig.scaleLoa != 4)
            {
                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x2";
            }
            else
            {
                uIControl.loaCountObj.transform.GetChild(0).gameObject.GetComponent<Text>().text = "x4";
            }

            uIControl.loaTimeTxt.text = timeCountLoa.Hours.ToString("00") + ":" + timeCountLoa.Minutes.ToString("00") +
                                        ":" + timeCountLoa.Seconds.ToString("00");
            uIControl.loaTimeOnAskTxt.text = timeCountLoa.Hours.ToString("00") + ":" +
                                             timeCountLoa.Minutes.ToString("00") + ":" +
                                             timeCountLoa.Seconds.ToString("00");
            loaTivi.loaBat = true;
            StartCoroutine("CountDownLoa");
        }
    }

    /// <summary>
    /// The rainbow boost ticks the same way, but on expiry it resets scaleRainbow and calls
    /// GetCoolDown on each plot instead of GetProfit, then hides rainbowObj.
    /// </summary>
    private IEnumerator CountDownRainBow()
    {
        yield return new WaitForSeconds(1);
        timeCountRainBow = timeCountRainBow.Subtract(oneSeconds);
        if (timeCountRainBow.TotalSeconds <= 0)
        {
            uIControl.txtTimeRainBow.gameObject.SetActive(false);
            timeCountRainBow = TimeSpan.Zero;
            scaleRainbow = 1;
            for (int i = 0; i < productControl.Length; i++)
            {
                productControl[i].GetCoolDown();
            }

            ShowProfitsPerSeconds();
            rainbowObj.SetActive(false);
        }
        else
        {
            uIControl.txtTimeRainBow.text = ((int)timeCountRainBow.TotalHours).ToString("00") + ":" +
                                            timeCountRainBow.Minutes.ToString("00") + ":" +
                                            timeCountRainBow.Seconds.ToString("00");
            StartCoroutine("CountDownRainBow");
        }
    }

    /// <summary>
    /// The trash-bin cooldown is public so other code can start it. While time remains it shows the
    /// timer each second. At zero it hides the timer and plays "Appear" on the chosen bin.
    /// </summary>
    public IEnumerator CountDownThungRac()
    {
        yield return new WaitForSeconds(1);
        timeCountThungRac = timeCountThungRac.Subtract(oneSeconds);
        if (timeCountThungRac.TotalSeconds <= 0)
        {
            uIControl.timeThungRactxt.gameObject.SetActive(false);
            timeCountThungRac = TimeSpan.Zero;
            // The bin is picked by the PlayerPrefs "trash" index, which is 0 when the key was
            // never saved. "Appear" is skipped while the bin animator's "corac" bool is true.
            if (!ThungRac[PlayerPrefs.GetInt("trash")].anim.GetBool("corac"))
            {
                ThungRac[PlayerPrefs.GetInt("trash")].anim.Play("Appear");
            }
        }
        else
        {
            uIControl.timeThungRactxt.gameObject.SetActive(true);
            uIControl.timeThungRactxt.text = timeCountThungRac.Hours.ToString("00") + ":" +
                                             timeCountThungRac.Minutes.ToString("00") + ":" +
                                             timeCountThungRac.Seconds.ToString("00");
            StartCoroutine("CountDownThungRac");
        }
    }

    /// <summary>
    /// Linear search over baseProducts that returns the first entry whose idProduct equals id, or
    /// null when none matches, so callers must check for null.
    /// </summary>
    public BaseProduct GetBaseProduct(string id)
    {
        for (int i = 0; i < baseProducts.Length; i++)
        {
            if (baseProducts[i].idProduct == id)
            {
                return baseProducts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches by GameObject name and does not stop at the first hit, so every decoration sharing
    /// that name is hidden.
    /// </summary>
    public void HideGameObjectDecoration(string id)
    {
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            if (listGameObjectDecoration[i].name == id)
            {
                listGameObjectDecoration[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Mirror of HideGameObjectDecoration: every object whose name equals id is activated.
    /// </summary>
    public void ShowGameObjectDecoration(string id)
    {
        for (int i = 0; i < listGameObjectDecoration.Length; i++)
        {
            if (listGameObjectDecoration[i].name == id)
            {
                listGameObjectDecoration[i].SetActive(true);
            }
        }
    }


    /// <summary>
    /// Returns the first entry in dataConfig.listDecoration with a matching id, or null when there
    /// is none.
    /// </summary>
    public ListDecoration GetBaseDecoration(string id)
    {
        for (int i = 0; i < dataConfig.listDecoration.Count; i++)
        {
            if (dataConfig.listDecoration[i].id == id)
            {
                return dataConfig.listDecoration[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first saved zigg entry for productid, or null when none matches.
    /// </summary>
    public DataZiggProduct GetDatazigg(string productid)
    {
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].idProduct == productid)
            {
                return dataConfig.dataZiggProducts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the list position of the first matching entry. When nothing matches it returns 0,
    /// which cannot be told apart from a match at index 0.
    /// </summary>
    public int GetIndexDataZigg(string productId)
    {
        for (int i = 0; i < dataConfig.dataZiggProducts.Count; i++)
        {
            if (dataConfig.dataZiggProducts[i].idProduct == productId)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// index is the whole number of thousands groups in value, floor(log base 1000) by the int
    /// cast. Values under 1000, including zero and negatives, are rounded to a whole number with no
    /// suffix. Larger values are divided down to a leading part from 1 to 1000, rounded to 3, 2 or
    /// 1 decimals by size, and given the UnitString member at index - 1. For example, 1.56e9 gives
    /// index 3 and leading part 1.56, shown as "1.56" plus UnitString member 2. 12340 gives "12.34"
    /// plus member 0.
    /// </summary>
    public string GetTextUnit(double value)
    {
        int index = 0;
        if (value > 0)
        {
            // Math.Log with base 1000 returns a fraction, and the cast truncates it. For example,
            // 999999 gives about 1.99, so index is 1.
            index = (int) Math.Log(value, 1000);
        }
        else
        {
            index = 0;
        }

        if (value < 1000)
        {
            value = Math.Round(value, 0);
            return value.ToString();
        }

        value /= Math.Pow(1000, index);

        if (value < 10)
        {
            // Numbers are formatted with the current culture, so the decimal separator can be a
            // comma on some devices.
            return Math.Round(value, 3) + ((UnitString) (index - 1)).ToString();
        }
        else if (value < 100)
        {
            return Math.Round(value, 2) + ((UnitString) (index - 1)).ToString();
        }
        else
        {
            return Math.Round(value, 1) + ((UnitString) (index - 1)).ToString();
        }
    }

    /// <summary>
    /// Asks each plot, in array order, to refresh its upgrade button colour. Typically this runs
    /// after money changes so affordability is redrawn everywhere.
    /// </summary>
    public void ChangeAllColorButtonUpgrade()
    {
        for (int i = 0; i < productControl.Length; i++)
        {
            productControl[i].CheckColorUpgrade();
        }
    }
}
