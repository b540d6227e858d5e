/*
 * Plays the party lights, on during the high phase: a static flag that every instance shares, read by its animator.
 */
using UnityEngine;

public class denTran : MonoBehaviour
{
    public static bool active = false;

    public Animator anim;

    void Update()
    {
        anim.SetBool("on", active);
    }
}
