// Stand-in for the DOTween tween library and its DOTweenAnimation component: a small working tween engine that the
// engine stand-in steps every frame. A tween takes its start value when it starts, after its delay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, InBack, OutBack, InOutQuint, InCirc }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tweener
    {
        internal Component target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> begin;
        internal bool paused;
        Action<float> apply;
        TweenCallback onComplete;

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>The amplitude and period shape only elastic and flash eases, which this stand-in lacks.</summary>
        public Tweener SetEase(Ease ease, float amplitude, float period)
        {
            return SetEase(ease);
        }

        /// <summary>-1 loops for ever; Yoyo plays every other loop backwards.</summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Advances the tween; true once it has ended or its target is gone.</summary>
        internal bool Step(float dt)
        {
            if (target == null)
                return true;
            if (paused || (elapsed += dt) < delay)
                return false;
            if (apply == null)
                apply = begin();
            float t = elapsed - delay, total = duration * loops;
            bool done = loops >= 0 && t >= total;
            int loop = duration <= 0 ? 0 : done ? loops - 1 : (int)(t / duration);
            float f = duration <= 0 || done ? 1 : (t - loop * duration) / duration;
            apply(Curves.Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f));
            if (done && onComplete != null)
                Host.Guard("OnComplete", () => onComplete());
            return done;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Component target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            TweenManager.tweens.Add(tween);
            return tween;
        }

        static float Lerp(float a, float b, float p) => a + (b - a) * p;

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localPosition;
                return p => t.localPosition = start + (end - start) * p;
            });
        }

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
        {
            return To(t, duration, () =>
            {
                float start = t.localPosition.x;
                return p => t.localPosition.x = Lerp(start, end, p);
            });
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localScale;
                return p => t.localScale = start + (end - start) * p;
            });
        }

        /// <summary>LocalAxisAdd turns by the given angles from where the object stands; Fast turns to them.</summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localEulerAngles, to = mode == RotateMode.LocalAxisAdd ? start + end : end;
                return p => t.localEulerAngles = start + (to - start) * p;
            });
        }

        /// <summary>Moves to end on arcs that rise jumpPower above the straight line, numJumps times.</summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localPosition;
                return p => t.localPosition = start + (end - start) * p + new Vector3(0, jumpPower * Math.Abs(MathF.Sin(MathF.PI * p * numJumps)));
            });
        }

        /// <summary>Shakes along punch, vibrato times, the swings back scaled by elasticity, dying out where it began.</summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localPosition;
                return p =>
                {
                    float swing = MathF.Sin(2 * MathF.PI * p * Math.Max(vibrato, 1)) * (1 - p);
                    t.localPosition = start + punch * (swing < 0 ? swing * elasticity : swing);
                };
            });
        }

        /// <summary>Pauses the tweens of this transform; returns how many.</summary>
        public static int DOPause(this Transform t)
        {
            var mine = TweenManager.tweens.Where(x => x.target == t).ToList();
            mine.ForEach(x => x.paused = true);
            return mine.Count;
        }

        public static Tweener DOColor(this SpriteRenderer r, Color end, float duration)
        {
            return To(r, duration, () =>
            {
                Color s = r.color;
                return p => r.color = new Color(Lerp(s.r, end.r, p), Lerp(s.g, end.g, p), Lerp(s.b, end.b, p), Lerp(s.a, end.a, p));
            });
        }

        public static Tweener DOFade(this Image image, float end, float duration)
        {
            return To(image, duration, () =>
            {
                float start = image.color.a;
                return p => image.color.a = Lerp(start, end, p);
            });
        }

        public static Tweener DOFillAmount(this Image image, float end, float duration)
        {
            return To(image, duration, () =>
            {
                float start = image.fillAmount;
                return p => image.fillAmount = Lerp(start, end, p);
            });
        }
    }

    /// <summary>The scene component: DOPlay moves its object to endValue (local) over duration, after delay.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue;
        public float duration = 1;
        public float delay;

        public void DOPlay()
        {
            transform.DOLocalMove(endValue, duration).SetDelay(delay);
        }
    }
}

namespace DG.Tweening.Core
{
    public static class TweenManager
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>Called by the engine stand-in once a frame.</summary>
        internal static void Step(float dt)
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Step(dt))
                    tweens.Remove(tween);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public static class Curves
    {
        /// <summary>The eased share of the way at share t of the time.</summary>
        public static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return 1 + (s + 1) * MathF.Pow(t - 1, 3) + s * (t - 1) * (t - 1);
                case Ease.InOutQuint: return t < 0.5f ? 16 * MathF.Pow(t, 5) : 1 - MathF.Pow(2 - 2 * t, 5) / 2;
                case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }
}
