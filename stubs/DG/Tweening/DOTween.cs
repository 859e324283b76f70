// Replacement for DOTween: tweens advanced each frame in scaled time, interpolated linearly.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal object target;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 to;
        private readonly float shake;
        private Vector3 from;
        private float duration, delay, time;
        private int loops = 1;
        private LoopType loopType;
        private bool speedBased, begun, paused, complete, autoKill = true;
        private TweenCallback onComplete;

        internal Tween(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration, float shake = 0)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            this.shake = shake;
            TweenRunner.Tweens.Add(this);
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// The ease is ignored, so every tween here runs linearly, while DOTween applies the chosen
        /// ease, with OutQuad as its default.
        /// </summary>
        public Tween SetEase(Ease ease)
        {
            return this;
        }

        public Tween SetRecyclable(bool recyclable = true)
        {
            return this;
        }

        public Tween SetSpeedBased(bool isSpeedBased = true)
        {
            speedBased = isSpeedBased;
            return this;
        }

        public Tween SetTarget(object target)
        {
            this.target = target;
            return this;
        }

        public Tween SetAutoKill(bool autoKillOnCompletion = true)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        /// <summary>
        /// -1 loops forever; a Yoyo loop runs back.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>
        /// The start value is taken after the delay; a speed-based duration is distance / speed.
        /// </summary>
        internal void Update(float deltaTime)
        {
            if (paused || complete || (time += deltaTime) < delay)
                return;
            if (!begun)
            {
                begun = true;
                from = getter();
                Vector3 d = to - from;
                if (speedBased)
                    duration = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / duration;
            }
            float t = duration > 0 ? (time - delay) / duration : loops;
            complete = loops >= 0 && t >= loops;
            int loop = complete ? loops - 1 : (int)t;
            float part = complete ? 1 : t - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                part = 1 - part;
            if (shake > 0)
                setter(part >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (shake * (1 - part)));
            else
                setter(from + (to - from) * part);
            if (complete)
            {
                onComplete?.Invoke();
                if (autoKill)
                    TweenRunner.Tweens.Remove(this);
            }
        }

        internal void Rewind()
        {
            if (begun)
                setter(from);
            time = 0;
            paused = true;
            complete = false;
        }

        internal void Restart()
        {
            Rewind();
            paused = false;
        }

        internal void Pause()
        {
            paused = true;
        }
    }

    /// <summary>
    /// The hidden object that advances every tween in its Update.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static List<Tween> Tweens
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = new GameObject("[DOTween]");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<TweenRunner>();
                }
                return instance.tweens;
            }
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToList())
                Engine.Guard(() => tween.Update(Time.deltaTime));
        }
    }

    public static class DOTween
    {
        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tween(null, () => new Vector3(getter(), 0, 0), v => setter((int)Math.Round(v.x)), new Vector3(endValue, 0, 0), duration);
        }

        public static Tween To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tween(null, () => new Vector3(startValue, 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
        }
    }

    public static class ShortcutExtensions
    {
        private static Tween Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tween(target, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => target.color.a = a, endValue, duration);
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y => target.localPosition.y = y, endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, () => target.localScale, s => target.localScale = s, endValue, duration);
        }

        /// <summary>
        /// Shakes with a fading strength and ends where it began.
        /// </summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            // Vibrato, randomness and snapping are ignored here. Each frame sets a fresh random
            // x-y offset of up to strength times the fraction of time left, and the shake ends at
            // the start position. DOTween uses those arguments to shape the shake.
            return new Tween(target, () => target.position, p => target.position = p, target.position, duration, strength);
        }

        /// <summary>
        /// Returns nothing here, while DOTween returns how many tweens it paused; DORewind and
        /// DORestart below differ from DOTween in the same way.
        /// </summary>
        public static void DOPause(this Component target)
        {
            TweenRunner.Tweens.Where(t => Equals(t.target, target)).ToList().ForEach(t => t.Pause());
        }

        public static void DORewind(this Component target)
        {
            TweenRunner.Tweens.Where(t => Equals(t.target, target)).ToList().ForEach(t => t.Rewind());
        }

        public static void DORestart(this Component target)
        {
            TweenRunner.Tweens.Where(t => Equals(t.target, target)).ToList().ForEach(t => t.Restart());
        }
    }
}
