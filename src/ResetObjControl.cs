/*
 * The effect of a harvested crop flying to the market truck at reset: Init shows the sprite at a
 * position, flies it to the truck and then waits in GameManager.resetObjControls; with
 * countHarvest set it counts toward the harvest through ThungCallBack.
 */
using DG.Tweening;
using UnityEngine;

public class ResetObjControl : MonoBehaviour
{
    public SpriteRenderer spr;
    public Transform target;

    public void Init(Sprite sprite, Vector3 position, bool countHarvest)
    {
        GameManager.Instance.resetObjControls.Remove(this);
        spr.sprite = sprite;
        transform.position = position;
        gameObject.SetActive(true);
        transform.DOMove(target != null ? target.position : Vector3.zero, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.resetObjControls.Add(this);
            if (countHarvest)
            {
                GameManager.Instance.ThungCallBack();
            }
        });
    }
}
