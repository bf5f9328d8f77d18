// Replacement for DOTween (DG.Tweening): the tweens, sequences and shortcuts the scripts call.
// They run for real: Engine's frame loop advances each one from its start value to its end value
// over its duration, on scaled time or, after SetUpdate(true), on unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal bool unscaled, killed, completed, started;
        internal int loops = 1, steps;
        internal LoopType loopType;
        internal TweenCallback onComplete, onStepComplete;
        internal float elapsed;

        internal abstract float Duration { get; }
        internal virtual void Startup() { }
        /// <summary>Shows the tween at a time within one loop.</summary>
        internal abstract void Seek(float time);

        /// <summary>Moves the tween to a time since its start; callbacks fire at the end of each
        /// loop and of the tween.</summary>
        internal void Goto(float time)
        {
            if (!started) { started = true; Startup(); }
            int total = loops < 0 ? int.MaxValue : Math.Max(loops, 1);
            float d = Duration;
            int done = d > 0 ? (int)Math.Min(time / d, total) : total;
            while (steps < done && !killed)
            {
                Seek(loopType == LoopType.Yoyo && steps % 2 == 1 ? 0 : d);
                steps++;
                onStepComplete?.Invoke();
                if (steps == total)
                {
                    completed = true;
                    onComplete?.Invoke();
                    return;
                }
            }
            if (killed) return;
            float t = time - done * d;
            Seek(loopType == LoopType.Yoyo && done % 2 == 1 ? d - t : t);
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> m_Get;
        readonly Action<Vector3> m_Set;
        readonly float m_Duration;
        Vector3 m_From, m_To;
        bool m_IsFrom;

        internal Tweener(object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            this.target = target;
            m_Get = get;
            m_Set = set;
            m_To = to;
            m_Duration = duration;
        }

        internal override float Duration { get { return m_Duration; } }
        internal override void Startup() { if (!m_IsFrom) m_From = m_Get(); }
        internal override void Seek(float time) { m_Set(Vector3.Lerp(m_From, m_To, m_Duration > 0 ? time / m_Duration : 1)); }

        /// <summary>Goes from the given value, set at once, to the current one.</summary>
        internal void SetFrom()
        {
            m_IsFrom = true;
            m_From = m_To;
            m_To = m_Get();
            m_Set(m_From);
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();
        float m_Duration, m_LastStart;

        internal override float Duration { get { return m_Duration; } }

        internal override void Seek(float time)
        {
            foreach (var item in m_Items)
                if (time >= item.Key && !item.Value.completed && !killed)
                    item.Value.Goto(time - item.Key);
        }

        public Sequence Append(Tween tween)
        {
            m_LastStart = m_Duration;
            return Join(tween);
        }

        public Sequence Join(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            m_Items.Add(new KeyValuePair<float, Tween>(m_LastStart, tween));
            m_Duration = Math.Max(m_Duration, m_LastStart + tween.Duration * Math.Max(tween.loops, 1));
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < m_Items.Count; i++)
                m_Items[i] = new KeyValuePair<float, Tween>(m_Items[i].Key + interval, m_Items[i].Value);
            m_Duration += interval;
            m_LastStart += interval;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Called once a frame by Engine; a tween whose target was destroyed is dropped.</summary>
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.completed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
                t.elapsed += t.unscaled ? unscaledDeltaTime : deltaTime;
                t.Goto(t.elapsed);
            }
            tweens.RemoveAll(t => t.killed || t.completed);
        }
    }

    public static class ShortcutExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { return t; }
        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Fade(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color.a, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v), endValue, duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Fade(target, () => target.volume, v => target.volume = v, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Fade(target, () => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        /// <summary>Stops the running tweens whose target this is; a tween a sequence took is
        /// the sequence's, and a sequence has the target SetTarget gave it, if any.</summary>
        public static int DOKill(this Component target)
        {
            var killed = DOTween.tweens.Where(t => !t.killed && ReferenceEquals(t.target, target)).ToList();
            killed.ForEach(t => t.killed = true);
            return killed.Count;
        }

        static Tweener Fade(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(endValue, 0, 0), duration));
        }
    }
}
