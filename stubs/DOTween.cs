// Stand-in for DOTween (DG.Tweening): tweens that move their targets over the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InSine, InOutSine, OutQuad, OutBack, InBack, OutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, lastF;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStep, onComplete;
        internal bool started, killed, angles;
        internal Func<float[]> get;
        internal Action<float[]> set;
        internal float[] start, end, by;
        internal Action<float> custom;

        internal float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (complete && loops >= 0) { Goto(Total); onStep?.Invoke(); onComplete?.Invoke(); }
        }

        internal bool Update(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            float p = Math.Min(elapsed - delay, Total);
            Goto(p);
            if (p < Total) return false;
            killed = true;
            onStep?.Invoke();
            onComplete?.Invoke();
            return true;
        }

        internal virtual void Goto(float p)
        {
            if (!started) Begin();
            int loop;
            float t;
            if (duration <= 0f || p >= Total) { loop = Math.Max(loops, 1) - 1; t = 1f; }
            else { loop = (int)(p / duration); t = (p - loop * duration) / duration; }
            float f = loopType == LoopType.Yoyo && loop % 2 == 1 ? Eased(1f - t) : Eased(t);
            if (loopType == LoopType.Incremental) f += loop;
            if (custom != null) { custom(t); return; }
            if (set == null) return;
            float[] value = by != null ? get() : new float[end.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = by != null ? value[i] + by[i] * (f - lastF) : start[i] + (end[i] - start[i]) * f;
            }
            lastF = f;
            set(value);
        }

        void Begin()
        {
            started = true;
            if (get == null || by != null) return;
            start = get();
            if (angles)
            {
                for (int i = 0; i < start.Length; i++) end[i] = start[i] + (Mathf.Repeat(end[i] - start[i] + 180f, 360f) - 180f);
            }
        }

        float Eased(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        public Sequence Append(Tween tween) { lastStart = duration; return Join(tween); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        /// <summary>
        /// A nested tween's own delay and loops are left out of the sequence's timing, and its
        /// OnComplete is never called from the sequence. In DOTween both delay and finite loops
        /// count toward a sequence's length, and the callbacks of nested tweens still fire.
        /// </summary>
        public Sequence Join(Tween tween)
        {
            DOTween.running.Remove(tween);
            items.Add((lastStart, tween));
            duration = Math.Max(duration, lastStart + tween.duration);
            return this;
        }

        internal override void Goto(float p)
        {
            started = true;
            float local = duration <= 0f ? 0f : p - (float)Math.Floor(p / duration) * duration;
            if (p >= Total) local = duration;
            foreach ((float at, Tween tween) in items)
            {
                if (local >= at) tween.Goto(Math.Min(local - at, tween.duration));
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (Tween tween in running.ToList())
            {
                bool gone = tween.target is Object o && o == null;
                if (tween.killed || gone || tween.Update(dt)) running.Remove(tween);
            }
        }

        internal static void Clear() { running.Clear(); }

        internal static void Kill(object target, bool complete)
        {
            foreach (Tween tween in running.Where(t => t.target == target).ToList()) tween.Kill(complete);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween { duration = delay, onStep = callback, ease = Ease.Linear });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // Starts from the given value and goes back to where the target stood.
        public static T From<T>(this T t) where T : Tween
        {
            float[] now = t.get();
            t.set(t.end);
            t.end = now;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }
        static float[] F(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
        static Color C(float[] f) { return new Color(f[0], f[1], f[2], f[3]); }

        static Tweener To(object target, Func<float[]> get, Action<float[]> set, float[] end, float duration)
        {
            return DOTween.Add(new Tweener { target = target, get = get, set = set, end = end, duration = duration });
        }

        static Tweener Vector(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return To(t, () => F(get()), f => set(V(f)), F(end), duration);
        }

        static Tweener Axis(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
        {
            return To(t, () => new[] { get()[axis] }, f => { Vector3 v = get(); v[axis] = f[0]; set(v); }, new[] { end }, duration);
        }

        static Tweener By(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 by, float duration)
        {
            return DOTween.Add(new Tweener { target = t, get = () => F(get()), set = f => set(V(f)), by = F(by), duration = duration });
        }

        public static Tweener DOMoveX(this Transform t, float to, float duration) { return Axis(t, () => t.position, v => t.position = v, 0, to, duration); }
        public static Tweener DOMoveY(this Transform t, float to, float duration) { return Axis(t, () => t.position, v => t.position = v, 1, to, duration); }
        public static Tweener DOLocalMoveX(this Transform t, float to, float duration) { return Axis(t, () => t.localPosition, v => t.localPosition = v, 0, to, duration); }
        public static Tweener DOLocalMoveY(this Transform t, float to, float duration) { return Axis(t, () => t.localPosition, v => t.localPosition = v, 1, to, duration); }
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) { return Vector(t, () => t.localPosition, v => t.localPosition = v, to, duration); }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration) { return Vector(t, () => t.localScale, v => t.localScale = v, to, duration); }
        public static Tweener DOScale(this Transform t, float to, float duration) { return t.DOScale(Vector3.one * to, duration); }
        public static Tweener DOScaleX(this Transform t, float to, float duration) { return Axis(t, () => t.localScale, v => t.localScale = v, 0, to, duration); }
        public static Tweener DOBlendableMoveBy(this Transform t, Vector3 by, float duration) { return By(t, () => t.position, v => t.position = v, by, duration); }
        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 by, float duration) { return By(t, () => t.eulerAngles, v => t.eulerAngles = v, by, duration); }
        public static Tweener DORotate(this Transform t, Vector3 to, float duration) { return Rotate(t, () => t.eulerAngles, v => t.eulerAngles = v, to, duration, RotateMode.Fast); }

        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, () => t.localEulerAngles, v => t.localEulerAngles = v, to, duration, mode);
        }

        static Tweener Rotate(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, RotateMode mode)
        {
            if (mode == RotateMode.LocalAxisAdd) return By(t, get, set, to, duration);
            Tweener tween = Vector(t, get, set, to, duration);
            tween.angles = true;
            return tween;
        }

        /// <summary>
        /// The elasticity argument is ignored here, unlike DOTween, which uses it to shape the
        /// punch; the scale swings on a sine that shrinks linearly to the origin.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 origin = t.localScale;
            return DOTween.Add(new Tweener { target = t, duration = duration, ease = Ease.Linear,
                custom = f => t.localScale = origin + punch * ((float)Math.Sin(f * Math.PI * vibrato) * (1f - f)) });
        }

        /// <summary>
        /// The randomness and fadeOut arguments are ignored, so the shake here always fades and
        /// moves only x and y. In DOTween, fadeOut set to false keeps the shake at full strength to
        /// the end.
        /// </summary>
        public static Tweener DOShakePosition(this Camera camera, float duration, float strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Transform t = camera.transform;
            Vector3 origin = t.position;
            return DOTween.Add(new Tweener { target = t, duration = duration, ease = Ease.Linear, custom = f =>
                t.position = origin + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f) * (strength * (f < 1f ? 1f - f : 0f)) });
        }

        static Tweener Colour(object target, Func<Color> get, Action<Color> set, Color to, float duration)
        {
            return To(target, () => F(get()), f => set(C(f)), F(to), duration);
        }

        static Tweener Fade(object target, Func<Color> get, Action<Color> set, float to, float duration)
        {
            return To(target, () => new[] { get().a }, f => { Color c = get(); c.a = f[0]; set(c); }, new[] { to }, duration);
        }

        public static Tweener DOColor(this Material m, Color to, float duration) { return Colour(m, () => m.color, c => m.color = c, to, duration); }
        public static Tweener DOColor(this Image i, Color to, float duration) { return Colour(i, () => i.color, c => i.color = c, to, duration); }
        public static Tweener DOFade(this Image i, float to, float duration) { return Fade(i, () => i.color, c => i.color = c, to, duration); }
        public static Tweener DOFade(this SpriteRenderer s, float to, float duration) { return Fade(s, () => s.color, c => s.color = c, to, duration); }
        public static Tweener DOFade(this TMP_Text x, float to, float duration) { return Fade(x, () => x.color, c => x.color = c, to, duration); }

        public static Tweener DOFade(this CanvasGroup g, float to, float duration)
        {
            return To(g, () => new[] { g.alpha }, f => g.alpha = f[0], new[] { to }, duration);
        }

        public static Tweener DOFillAmount(this Image i, float to, float duration)
        {
            return To(i, () => new[] { i.fillAmount }, f => i.fillAmount = f[0], new[] { to }, duration);
        }

        public static void DOKill(this Object target, bool complete = false) { DOTween.Kill(target, complete); }
    }
}
