// Stand-in for DOTween, which is not served here: a small tween engine stepped by the stand-in's
// player loop, with only the shortcuts and settings this game calls. It is not DOTween.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist here where DOTween has many; the field's default, OutQuad, matches
    /// DOTween's default ease.
    /// </summary>
    public enum Ease { OutQuad, Linear, OutCirc }

    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool killed;
        internal Ease ease;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public void Kill(bool complete = false)
        {
            if (complete)
            {
                loops = 1;
                Step(float.PositiveInfinity);
            }
            killed = true;
        }

        internal virtual void Apply(float t) { }

        /// <summary>Moves on by dt; returns true once the tween has ended or was killed.</summary>
        internal virtual bool Step(float dt)
        {
            if (killed) return true;
            elapsed += dt;
            if (elapsed < duration)
            {
                var t = elapsed / duration;
                Apply(ease == Ease.Linear ? t : ease == Ease.OutCirc ? (float)Math.Sqrt(1f - (t - 1f) * (t - 1f)) : 1f - (1f - t) * (1f - t));
                return false;
            }
            Apply(1f);
            if (loops < 0 || --loops > 0)
            {
                elapsed = duration > 0f ? elapsed % duration : 0f;
                return false;
            }
            killed = true;
            onComplete?.Invoke();
            return true;
        }
    }

    /// <summary>Takes its start value when it first runs, and stops once its target is destroyed.</summary>
    public class Tweener : Tween
    {
        readonly Object target;
        readonly Func<Vector4> getter;
        readonly Action<Vector4> setter;
        readonly bool shortestAngles;
        Vector4 start, end;
        bool started;

        internal Tweener(Object target, Func<Vector4> getter, Action<Vector4> setter, Vector4 end, float duration, bool shortestAngles = false)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.shortestAngles = shortestAngles;
        }

        internal override bool Step(float dt)
        {
            if (!target) killed = true;
            return base.Step(dt);
        }

        internal override void Apply(float t)
        {
            if (!started)
            {
                started = true;
                start = getter();
                if (shortestAngles) end = start + new Vector4(Delta(start.x, end.x), Delta(start.y, end.y), Delta(start.z, end.z));
            }
            setter(start + (end - start) * t);
        }

        static float Delta(float from, float to) => ((to - from) % 360f + 540f) % 360f - 180f;
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Join(tween);
        }

        public Sequence Join(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add((lastStart, tween));
            duration = Math.Max(duration, lastStart + tween.duration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => Append(new Tween { onComplete = callback });

        /// <summary>
        /// Unlike a DOTween Sequence, this Step reads neither loops nor ease, so SetLoops and
        /// SetEase on a Sequence have no effect and it plays once in linear time.
        /// </summary>
        internal override bool Step(float dt)
        {
            if (killed) return true;
            elapsed += dt;
            foreach (var (at, tween) in items)
            {
                if (elapsed >= at && !tween.killed) tween.Step(Math.Min(elapsed - at, tween.duration) - tween.elapsed);
            }
            if (elapsed < duration) return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (var tween in tweens.ToList())
            {
                if (tween.Step(dt)) tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Object target, Func<Vector4> getter, Action<Vector4> setter, Vector4 end, float duration) =>
            DOTween.Add(new Tweener(target, getter, setter, end, duration));

        static Tweener To(Object target, Func<float> getter, Action<float> setter, float end, float duration) =>
            To(target, () => new Vector4(getter(), 0f), v => setter(v.x), new Vector4(end, 0f), duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            To(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            To(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            To(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            To(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            To(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode == RotateMode.Fast));

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode == RotateMode.Fast));
    }
}
