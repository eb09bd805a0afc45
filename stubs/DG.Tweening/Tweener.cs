// Stand-in for DOTween (DG.Tweening): a small replacement that moves a value from its start to
// the end over the duration, a step a frame, then runs OnComplete.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    public class Tweener : IEnumerator {
        readonly Action<float> set;
        readonly float from, to, duration;
        float time;
        TweenCallback complete;

        internal Tweener(float from, float to, float duration, Action<float> set) {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.set = set;
            // Runs from the next frame on.
            Host.routines.Add(this);
        }

        public Tweener OnComplete(TweenCallback action) {
            complete = action;
            return this;
        }

        public bool MoveNext() {
            // The value moves in equal steps of time, whereas DOTween's default ease is OutQuad.
            time = Math.Min(duration, time + Time.deltaTime);
            set(from + (to - from) * time / duration);
            if (time < duration) return true;
            complete?.Invoke();
            return false;
        }
        public object Current => null;
        public void Reset() { }
    }

    public static class ShortcutExtensions {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => new Tweener(target.position.y, endValue, duration, y => {
            var p = target.position;
            p.y = y;
            target.position = p;
        });

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            new Tweener(target.orthographicSize, endValue, duration, size => target.orthographicSize = size);
    }

    public static class DOTween {
        public static int TotalPlayingTweens() => Host.routines.OfType<Tweener>().Count();
    }
}
