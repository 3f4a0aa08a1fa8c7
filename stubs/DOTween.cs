// Stand-in for DOTween (DG.Tweening), which can't be had here: tweens that really move their
// value over the frames that EngineHost runs. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, InBack, OutSine, InSine, InOutSine }

    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        internal object target;
        internal bool killed;
        // Called when the tween begins: takes the start value and gives the setter for a progress.
        internal Func<Action<float>> begin;
        Action<float> apply;
        readonly float duration;
        float delay, elapsed;
        /// <summary>
        /// A tween with no SetEase runs linearly in this stub, unlike DOTween, whose default ease
        /// is OutQuad unless its settings change it.
        /// </summary>
        Ease ease = Ease.Linear;
        int loops = 1;
        LoopType loopType;
        internal bool relative;
        Action onStart, onComplete;

        internal Tweener(object target, float duration) { this.target = target; this.duration = duration; }

        public Tweener SetEase(Ease value) { ease = value; return this; }
        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener SetRelative() { relative = true; return this; }
        public Tweener SetLoops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public Tweener OnStart(Action action) { onStart = action; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }

        /// <summary>Advances the tween; true once it has ended.</summary>
        internal bool Tick(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (apply == null)
            {
                onStart?.Invoke();
                apply = begin();
            }
            float t = elapsed - delay;
            bool done = duration <= 0 || (loops >= 0 && t >= duration * Math.Max(loops, 1));
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(t / duration);
            float k = done ? 1 : t / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            apply(done ? k : Eased(k));
            if (done) onComplete?.Invoke();
            return done;
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                default: return t;
            }
        }
    }

    public static class DOTween
    {
        static List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, T> add, Func<T, T, float, T> lerp)
        {
            var tween = new Tweener(target, duration);
            tween.begin = () =>
            {
                T from = get();
                T to = tween.relative ? add(from, end) : end;
                return k => set(lerp(from, to, k));
            };
            tweens.Add(tween);
            return tween;
        }

        internal static Tweener Make(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            Make(target, get, set, end, duration, (a, b) => a + b, (a, b, k) => a + (b - a) * k);

        internal static Tweener Make(object target, Func<float> get, Action<float> set, float end, float duration) =>
            Make(target, get, set, end, duration, (a, b) => a + b, (a, b, k) => a + (b - a) * k);

        public static Tweener To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, (a, b) => a + b, (a, b, k) => a + (b - a) * k);

        /// <summary>Moves only the alpha of a colour.</summary>
        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endAlpha, float duration) =>
            Make(null, () => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endAlpha, duration);

        /// <summary>Stops every tween of the target where it is, without completing it.</summary>
        public static int Kill(object target)
        {
            int count = 0;
            foreach (Tweener t in tweens)
                if (!t.killed && Equals(t.target, target)) { t.killed = true; count++; }
            return count;
        }

        public static bool IsTweening(object target) => tweens.Exists(t => !t.killed && Equals(t.target, target));

        internal static void KillAll() { tweens.Clear(); }

        internal static void Tick(float dt)
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.killed && t.Tick(dt)) t.killed = true;
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.Make(t, () => t.localScale, v => t.localScale = v, end, duration);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            DOTween.Make(t, () => t.position, v => t.position = v, end, duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, end, duration);

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            DOTween.Make(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, end, duration);

        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            DOTween.Make(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, end, duration);
    }
}
