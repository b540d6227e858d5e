/*
 * A ground's picture: its sprite, and the animator of the crop that grows on it (null while the
 * ground holds no crop).
 */
using UnityEngine;

public class GroundSpr : MonoBehaviour
{
    public SpriteRenderer spr;
    public Animator animator;
}
