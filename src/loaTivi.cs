/*
 * Plays the loudspeaker, on while the speaker boost runs: a static flag that every instance shares, read by its animator.
 */
using UnityEngine;

public class loaTivi : MonoBehaviour
{
    public static bool loaBat = false;

    public Animator anim;

    void Update()
    {
        anim.SetBool("on", loaBat);
    }
}
