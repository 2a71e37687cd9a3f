// Stand-in for DOTween (namespace DG.Tweening): an image fade that runs frame by frame with its ease.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only three eases, of DOTween's many.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCubic }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static TweenUpdater updater;
        readonly Action<float> apply;
        readonly float duration;
        float elapsed;
        internal Ease ease = Ease.OutQuad;

        internal Tween(Action<float> apply, float duration)
        {
            this.apply = apply;
            this.duration = duration;
            if (updater == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenUpdater>();
            }
            running.Add(this);
        }

        public void Kill() => running.Remove(this);

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                var t = Mathf.Min(1, tween.elapsed / tween.duration);
                tween.apply(tween.ease == Ease.Linear ? t : 1 - (float)Math.Pow(1 - t, tween.ease == Ease.OutCubic ? 3 : 2));
                if (t >= 1) tween.Kill();
            }
        }
    }

    class TweenUpdater : MonoBehaviour
    {
        void Update() => Tween.UpdateAll();
    }

    public static class DOTweenExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            var start = target.color.a;
            // The start alpha is read when the tween is made; DOTween reads it when the tween
            // starts playing.
            return new Tween(t => target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * t), duration);
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }
}
