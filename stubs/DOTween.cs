// Stand-in for DOTween (DG.Tweening): the move, loops and kill that ExtensionMethods calls,
// advanced each frame by the engine stand-in.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal int loops = 1;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed >= t.duration && t.loops != -1 && --t.loops <= 0)
                {
                    t.target.position = t.to;
                    tweens.Remove(t);
                    continue;
                }
                if (t.elapsed >= t.duration) t.elapsed -= t.duration;
                t.target.position = t.from + (t.to - t.from) * (t.elapsed / t.duration);
            }
        }

        public static int Kill(object targetOrId)
        {
            return tweens.RemoveAll(t => ReferenceEquals(t.target, targetOrId));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var t = new Tweener { target = target, from = target.position, to = endValue, duration = duration };
            DOTween.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }
}
