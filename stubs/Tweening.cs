/*
 * Stand-in for the DOTween and LeanTween tweening libraries (not the libraries): a tween ends at
 * once, leaving its target at the end value, and runs its OnComplete as soon as it is given.
 */
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutBack, InBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tween
    {
        public Tween OnComplete(TweenCallback action) { action(); return this; }
        public Tween SetEase(Ease ease) { return this; }
        public Tween SetDelay(float delay) { return this; }
        /// <summary>
        /// Loops are ignored, so the target stays at the end value; in DOTween a Yoyo tween with an
        /// even loop count ends back at its start.
        /// </summary>
        public Tween SetLoops(int loops, LoopType type = LoopType.Restart) { return this; }
        public Tween SetUpdate(bool independent) { return this; }
        public void Kill(bool complete = false) { }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        public static void Kill(object target) { }
        public static void KillAll() { }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration) { t.position = to; return new Tweener(); }
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) { t.localPosition = to; return new Tweener(); }
        public static Tweener DOMoveY(this Transform t, float to, float duration) { t.position = new Vector3(t.position.x, to, t.position.z); return new Tweener(); }
        public static Tweener DOLocalMoveY(this Transform t, float to, float duration) { t.localPosition = new Vector3(t.localPosition.x, to, t.localPosition.z); return new Tweener(); }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration) { t.localScale = to; return new Tweener(); }
        public static Tweener DOScale(this Transform t, float to, float duration) { t.localScale = new Vector3(to, to, to); return new Tweener(); }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) { return new Tweener(); }
        public static Tweener DORotate(this Transform t, Vector3 to, float duration) { t.eulerAngles = to; return new Tweener(); }
        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float to, float duration) { g.color = new Color(g.color.r, g.color.g, g.color.b, to); return new Tweener(); }
    }
}

public enum LeanTweenType { linear, easeOutQuad, easeInQuad, easeOutBack }

public class LTDescr
{
    public LTDescr setEase(LeanTweenType type) { return this; }
    public LTDescr setDelay(float delay) { return this; }
    public LTDescr setOnComplete(Action action) { action(); return this; }
}

public static class LeanTween
{
    public static LTDescr move(GameObject go, Vector3 to, float time) { go.transform.position = to; return new LTDescr(); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { go.transform.localPosition = to; return new LTDescr(); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { go.transform.localScale = to; return new LTDescr(); }
    /// <summary>
    /// Calls the update callback only once, with the end value; LeanTween calls it every frame with
    /// values between from and to.
    /// </summary>
    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) { callOnUpdate(to); return new LTDescr(); }
    public static void cancel(GameObject go) { }
}
