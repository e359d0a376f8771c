// Stand-in for DOTween (DG.Tweening, not served by NuGet): DOAnchorPos, OnUpdate and DOKill only. Host.cs steps
// the tweens once a frame.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal RectTransform target;
        internal Vector2 from, to;
        internal float duration, elapsed;
        TweenCallback onUpdate;

        public Tweener OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        // Moves one frame on, eased as DOTween's default (OutQuad); false once at the end.
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            float t = System.Math.Min(1, elapsed / duration);
            target.anchoredPosition = from + (to - from) * (t * (2 - t));
            onUpdate?.Invoke();
            return t < 1;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            var tween = new Tweener { target = target, from = target.anchoredPosition, to = endValue, duration = duration };
            Host.tweens.Add(tween);
            return tween;
        }

        // Stops the target's tweens where they stand; returns how many.
        public static int DOKill(this Component target) => Host.tweens.RemoveAll(t => t.target == target);
    }
}
