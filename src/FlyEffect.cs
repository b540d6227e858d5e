/*
 * A reusable fly effect: Init shows it at a position and flies it to its counter; when it lands
 * it hides and waits in its GameManager list for the next Init.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public abstract class FlyEffect<T> : MonoBehaviour where T : FlyEffect<T>
{
    public Transform target;

    protected abstract List<T> List { get; }

    public void Init(Vector3 position)
    {
        List.Remove((T)this);
        transform.position = position;
        gameObject.SetActive(true);
        transform.DOMove(target != null ? target.position : Vector3.zero, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            List.Add((T)this);
        });
    }
}
