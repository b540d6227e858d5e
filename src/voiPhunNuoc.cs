/*
 * Plays the sprinkler, on while the rain boost runs: a static flag that every instance shares, read by its animator.
 */
using UnityEngine;

public class voiPhunNuoc : MonoBehaviour
{
    public static bool active = false;

    public Animator anim;

    void Update()
    {
        anim.SetBool("on", active);
    }
}
