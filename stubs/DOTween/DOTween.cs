// Stand-in for DOTween (Demigiant's tween engine): delayed calls, colour tweens and sequences, run on the engine's frame loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object id;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale, killed;
        internal TweenCallback onComplete;

        protected Tween() { DOTween.Add(this); }

        // Puts the tween at a time within one loop (0..duration).
        internal abstract void Goto(float time);

        protected float Eased(float time)
        {
            float f = duration > 0 ? time / duration : 1;
            return ease == Ease.Linear ? f : f * (2 - f);
        }

        // Moves the tween on by dt; true when it has played all its loops.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= duration * loops;
            int loop = done ? loops - 1 : duration > 0 ? (int)(elapsed / duration) : 0;
            float local = done ? duration : elapsed - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
            return done;
        }
    }

    public class Tweener : Tween
    {
        // Called when the tween first plays: reads the start value and returns the setter for an eased fraction.
        internal System.Func<System.Action<float>> startup;
        System.Action<float> apply;

        internal override void Goto(float time)
        {
            if (apply == null) apply = startup();
            apply(Eased(time));
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            parts.Add(t);
            duration += t.duration * t.loops;
            return this;
        }

        internal override void Goto(float time)
        {
            float t = Eased(time) * duration, start = 0;
            foreach (Tween p in parts)
            {
                if (t < start) break;
                // Each part plays only one loop here and its own onComplete is never called, even
                // though Append counted all its loops in the duration. Real DOTween plays a nested
                // tween's loops and fires its callbacks.
                p.Goto(Mathf.Min(t - start, p.duration));
                start += p.duration;
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        static DOTween() { EngineHost.Resetting += () => tweens.Clear(); }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    t.killed = true;
                    tweens.Remove(t);
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }

        public static Sequence Sequence() { return new Sequence(); }

        // Kills the tweens with that id; returns how many.
        public static int Kill(object targetOrId)
        {
            // Matches only ids set with SetId. Real DOTween also matches a tween's target, which
            // its DOColor sets to the material or light, so Kill(material) stops that tween there
            // but not in this stub.
            List<Tween> hit = tweens.FindAll(t => Equals(t.id, targetOrId));
            foreach (Tween t in hit) { t.killed = true; tweens.Remove(t); }
            return hit.Count;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = new Sequence();
            s.duration = delay;
            s.ignoreTimeScale = ignoreTimeScale;
            s.onComplete = callback;
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
        {
            // Reads the start colour when the tween first plays, as DOTween does, and blends each
            // channel linearly by the eased fraction.
            return ColorTween(() => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Light target, Color endValue, float duration)
        {
            return ColorTween(() => target.color, c => target.color = c, endValue, duration);
        }

        static TweenerCore<Color, Color, ColorOptions> ColorTween(System.Func<Color> get, System.Action<Color> set, Color to, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>();
            t.duration = duration;
            t.startup = () =>
            {
                Color from = get();
                return f => set(new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
                    from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f));
            };
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
    }
}

namespace DG.Tweening.Core
{
    // The type DOColor returns.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct { }

    // Hidden runner on a DontDestroyOnLoad object: moves every tween once a frame.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }
}
