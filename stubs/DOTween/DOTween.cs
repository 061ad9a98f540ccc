// Stand-in for DOTween (DG.Tweening), which no registry serves: a small working replacement for
// the two tweens the scripts start. A hidden object advances every live tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        readonly Transform target;
        readonly Vector3 from, to;
        readonly float duration;
        readonly bool rotate;
        float elapsed;
        internal bool done;

        internal Tweener(Transform target, Vector3 to, float duration, bool rotate)
        {
            this.target = target;
            this.to = to;
            this.duration = duration;
            this.rotate = rotate;
            from = rotate ? target.eulerAngles : target.localScale;
            TweenRunner.Add(this);
        }

        /// <summary>Stops the tween; with complete it first jumps to the end value.</summary>
        public void Kill(bool complete = false)
        {
            if (complete && !done) Apply(1);
            done = true;
        }

        internal void Advance(float dt)
        {
            if (done) return;
            if (target == null) { done = true; return; }
            elapsed += dt;
            Apply(duration <= 0 ? 1 : elapsed / duration);
            if (elapsed >= duration) done = true;
        }

        void Apply(float t)
        {
            var value = Vector3.Lerp(from, to, t);
            if (rotate) target.eulerAngles = value;
            else target.localScale = value;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => new Tweener(target, endValue, duration, false);
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) => new Tweener(target, endValue, duration, true);
    }

    /// <summary>The hidden object that advances the tweens, made again after the engine is emptied.</summary>
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                runner = host.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray()) tween.Advance(Time.deltaTime);
            tweens.RemoveAll(t => t.done);
        }
    }
}
