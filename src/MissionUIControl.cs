/*
 * Shows one mission slot from dataConfig.listMission[index]. A slot whose baseMission is 100 shows
 * a locked card with a per-second countdown to its timeReset. Any other slot shows progress
 * against the matching baseMission entry together with its gem and exp reward. When the countdown
 * reaches zero, the slot asks GameManager.CreateMission to fill it. The coroutine is started and
 * stopped by name, so Close and OnDisable can stop the timer when the slot is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionUIControl : MonoBehaviour
{
    public GameObject lockObj;
    public GameObject unlockObj;

    public GameObject reset;
    public Image imgAvatar;
    public Image imgBar;
    public Image imgBt;
    public Image imgFrame;

    public Text txtCount;
    public Text txtGem; 
    public Text txtRxp;
    public Text txtTime;
    public Text txtDes;
    /// <summary>
    /// Time left until the slot resets. It starts as zero and goes back to zero when the countdown
    /// stops, so a reset time that has already passed creates the mission on the next Init.
    /// </summary>
    System.TimeSpan count;

    public Animation anim;

    int index;

    /// <summary>
    /// Placeholder picture for the locked card.
    /// </summary>
    public Sprite NotGoal;
    public void Init(int i)
    {
        
       index = i;
       if(this.gameObject.activeInHierarchy)
        {
            anim.Play();
        }
        // A baseMission of 100 is the waiting state: the slot either gets a fresh mission or shows
        // a locked countdown card.
        if (GameManager.Instance.dataConfig.listMission[index].baseMission == 100)
        {
            // When the reset time has passed, a new mission is created unless a running countdown
            // is about to create it, and no locked card is drawn in this branch.
            if (System.DateTime.Compare(GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.listMission[index].timeReset), UnbiasedTime.Instance.Now()) <= 0)
            {
                if(count <= System.TimeSpan.Zero)
                {
                   
                    GameManager.Instance.CreateMission(index);
                }
            }
            else
            {
                if (lockObj.activeInHierarchy == false)
                {
                    lockObj.SetActive(true);
                }
               if(unlockObj.activeInHierarchy == true)
                {
                    unlockObj.SetActive(false);
                }
                // count is timeReset minus the unbiased current time; the label shows only its
                // hour, minute and second parts.
                count = GameManager.Instance.ReadTimestamp(GameManager.Instance.dataConfig.listMission[index].timeReset).Subtract(UnbiasedTime.Instance.Now());
                txtTime.text = count.Hours + "h " + count.Minutes + "m " + count.Seconds + "s";
                imgFrame.sprite = GameManager.Instance.uIControl.frameMissionSpr[0];
                txtGem.text = "?";
                txtRxp.text = "?";
                imgAvatar.sprite = NotGoal;
                imgAvatar.SetNativeSize();
                StopCoroutine("CoolDown");
                StartCoroutine("CoolDown");
            }
            reset.SetActive(false);
        }
        else
        {
            reset.SetActive(true);
            if(lockObj.activeInHierarchy == true)
            {
                lockObj.SetActive(false);
            }
            if(unlockObj.activeInHierarchy == false)
            {
                unlockObj.SetActive(true);
            }
            // A mission at or past its goal shows goal/goal, a full bar and the claim-ready
            // sprite.
            if (GameManager.Instance.dataConfig.listMission[index].currentValue >= GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count)
            {
                txtCount.text = GameManager.Instance.GetTextUnit(
                        GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count) + "/" +
                        GameManager.Instance.GetTextUnit(
                        GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                imgBar.fillAmount =1;
                imgBt.sprite= GameManager.Instance.uIControl.claimSpr[0];
            }
            else
            {
                txtCount.text = GameManager.Instance.GetTextUnit(
                       GameManager.Instance.dataConfig.listMission[index].currentValue) + "/" +
                       GameManager.Instance.GetTextUnit(
                       GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                // Bar fill is currentValue divided by the goal Count.
                imgBar.fillAmount = (float)(GameManager.Instance.dataConfig.listMission[index].currentValue / GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count);
                imgBt.sprite = GameManager.Instance.uIControl.claimSpr[1];
            }
            imgFrame.sprite = GameManager.Instance.uIControl.frameMissionSpr[1];
            imgAvatar.sprite = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].spr;
            imgAvatar.SetNativeSize();
            txtDes.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].TxtDes;
            txtGem.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].gem.ToString();
            txtRxp.text = GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].exp.ToString();
        }
    }
    /// <summary>
    /// Ticks once a second, subtracting GameManager.oneSeconds from count, and restarts itself by
    /// name until count reaches zero, when it creates the slot's mission.
    /// </summary>
    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(1);
        count =count.Subtract(GameManager.Instance.oneSeconds);
        if (count <= System.TimeSpan.Zero)
        {
            GameManager.Instance.CreateMission(index);
        }
        else
        {
            StartCoroutine("CoolDown");
        }
        txtTime.text = count.Hours + "h " + count.Minutes + "m " + count.Seconds + "s";
    }

    /// <summary>
    /// Claims only when progress has reached the goal.
    /// </summary>
    public void Claim()
    {
        if (GameManager.Instance.dataConfig.listMission[index].currentValue >= GameManager.Instance.baseMission[GameManager.Instance.dataConfig.listMission[index].baseMission].Count)
        {
            GameManager.Instance.ClaimMission(index);
        }
    }
    public void Ress()
    {
        GameManager.Instance.ResetMission(index);
    }
    /// <summary>
    /// Stops the countdown and clears what was left of it. StopCoroutine by name works here
    /// because CoolDown is always started with its name string.
    /// </summary>
    public void Close()
    {
        StopCoroutine("CoolDown");
        count = System.TimeSpan.Zero;
    }
    private void OnDisable()
    {
        Close();
    }
}
