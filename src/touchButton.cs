/*
 * A button that reports its press state each frame: PressedDown on the frame it is pressed, Held
 * while it stays down, Released on the frame it is let go, and None otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class touchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum ButtonState
    {
        None,
        PressedDown,
        Held,
        Released
    }

    public ButtonState CurrentState;
    bool down;
    bool changed;

    public void OnPointerDown(PointerEventData eventData)
    {
        down = true;
        changed = true;
        CurrentState = ButtonState.PressedDown;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        down = false;
        changed = true;
        CurrentState = ButtonState.Released;
    }

    void LateUpdate()
    {
        if (changed)
        {
            changed = false;
            return;
        }
        CurrentState = down ? ButtonState.Held : ButtonState.None;
    }
}
