/*
 * Plays the pump's animator states from a static active flag that every instance shares. Start
 * sets the flag from whether timeCountCloud still has time left.
 */
using UnityEngine;

public class maybom : MonoBehaviour
{
    public static bool active=false;

    public Animator anim;
    void maybomChay()
    {
        if(active)
        {
            anim.Play("Click",0,0);
        }
    }
    private void Start()
    {
        if(this.gameObject.name== "maybomSale")
        {
            anim.SetInteger("type",1);
        }
        if(GameManager.Instance.timeCountCloud.TotalSeconds>0)
        {
            active = true;
        }
        else
        {
            active = false;
        }

    }
    private void EndAppear()
    {
        if(active)
        {
            anim.SetInteger("type",0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }
    private void changeAnim()
    {
        // idle counts up on each call, and once it reaches 8 it drops back to 0 or 1 with even
        // odds, since Random.Range(0, 100) yields 0 to 99.
        anim.SetInteger("idle", anim.GetInteger("idle") + 1);
        if (anim.GetInteger("idle") >= 8)
        {
            int rd = Random.Range(0, 100);
            if(rd>=50)
            {
                anim.SetInteger("idle", 0);
            }
            else
            {
                anim.SetInteger("idle", 1);
            }
        }
    }
}
