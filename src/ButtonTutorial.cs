/*
 * The tutorial pointer: Init places it on a target and keeps the step's action, which runs once
 * when the player presses the pointer.
 */
using System;
using UnityEngine;

public class ButtonTutorial : MonoBehaviour
{
    Action onClick;

    public void Init(Transform target, Action action)
    {
        transform.position = target.position;
        onClick = action;
        gameObject.SetActive(true);
    }

    public void Click()
    {
        Action action = onClick;
        onClick = null;
        gameObject.SetActive(false);
        action?.Invoke();
    }
}
