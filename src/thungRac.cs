/*
 * A trash bin. Tapped while its cooldown is over, it is emptied: a box may drop, and it fills again
 * after four hours (GameManager.timeCountThungRac, saved in dataConfig.timeThungRac).
 */
using System;
using UnityEngine;

public class thungRac : MonoBehaviour
{
    public Animator anim;

    public void OnClick()
    {
        GameManager gm = GameManager.Instance;
        if (gm.timeCountThungRac.TotalSeconds > 0)
        {
            return;
        }
        gm.CreateBox(transform);
        gm.timeCountThungRac = new TimeSpan(4, 0, 0);
        gm.dataConfig.timeThungRac = gm.WriteTimestamp(UnbiasedTime.Instance.Now().Add(gm.timeCountThungRac));
        anim.Play("Idle ko rac");
        gm.StartCoroutine("CountDownThungRac");
    }

    void OnMouseDown()
    {
        OnClick();
    }
}
