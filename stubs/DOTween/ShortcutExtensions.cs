// Stand-in for DOTween's shortcut extensions (DG.Tweening): DOMove, DOScale, DORotate, DOPath,
// DOShakePosition, DOFade, DOColor, DOFieldOfView, DOKill … on the engine stand-in's components. Each tween's
// target is the component it was called on, so DOKill and a destroyed target stop it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// How DOPath joins its points, starting from the position the target has when the tween
    /// starts. CubicBezier reads the points in threes: first control point, second control point,
    /// end of the curve; points left over are joined with straight lines.
    /// </summary>
    public enum PathType { Linear, CatmullRom, CubicBezier }

    /// <summary>Orientation along a path; this stand-in moves along the path without turning.</summary>
    public enum PathMode { Ignore, Full3D, TopDown2D, Sideways2D }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(target, duration, () => target.position, v => target.position = v, endValue, snapping);

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.position.z, t =>
            {
                Vector3 p = target.position;
                p.z = Snap(start + (endValue - start) * t, snapping);
                target.position = p;
            }).Live();
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, snapping);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue, false);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = default, end = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => start = target.rotation, t => target.rotation = Quaternion.Slerp(start, end, t)).Live();
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = default, end = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => start = target.localRotation, t => target.localRotation = Quaternion.Slerp(start, end, t)).Live();
        }

        /// <summary>Moves along the path at an even speed; curves are cut into `resolution` pieces.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var points = new List<Vector3>();
            var lengths = new List<float>();
            return new Tweener(target, duration, () =>
            {
                points.Clear();
                points.Add(target.position);
                AddPath(points, path, pathType, Math.Max(1, resolution));
                lengths.Clear();
                lengths.Add(0);
                for (int i = 1; i < points.Count; i++) lengths.Add(lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]));
            }, t => target.position = PointAt(points, lengths, t * lengths[lengths.Count - 1])).Live();
        }

        /// <summary>
        /// Shakes around the local position the target has when the tween starts, `vibrato` times a
        /// second, within `strength` on each axis, and ends there again. `randomness` (0–180)
        /// is how far each shake may stray from simply reversing the last one.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = default;
            var offsets = new List<Vector3>();
            // The shake offsets come from a generator seeded with the target's instance id, so the
            // same object gets the same offsets each run; DOTween does not seed its shake this
            // way.
            var random = new System.Random(target.GetInstanceID());
            Tweener tween = new Tweener(target, duration, () =>
            {
                origin = target.localPosition;
                int count = Math.Max(2, (int)(vibrato * duration));
                float spread = Mathf.Clamp01(randomness / 180f);
                offsets.Clear();
                for (int i = 0; i < count; i++)
                {
                    float sign = i % 2 == 0 ? 1 : -1, fade = fadeOut ? 1f - (float)i / count : 1f;
                    float Axis() => (sign * (1 - spread) + spread * (float)(random.NextDouble() * 2 - 1)) * fade;
                    offsets.Add(Vector3.Scale(strength, new Vector3(Axis(), Axis(), Axis())));
                }
                offsets.Add(Vector3.zero);
            }, t =>
            {
                float at = t * (offsets.Count - 1);
                int i = Math.Min((int)at, offsets.Count - 2);
                Vector3 p = origin + Vector3.Lerp(offsets[i], offsets[i + 1], at - i);
                target.localPosition = new Vector3(Snap(p.x, snapping), Snap(p.y, snapping), Snap(p.z, snapping));
            }).Live();
            return tween.SetEase(Ease.Linear);
        }

        /// <summary>Fades the alpha of an Image, a Text or a TextMesh Pro text.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = get().a, t =>
            {
                Color c = get();
                c.a = start + (endValue - start) * t;
                set(c);
            }).Live();
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.fieldOfView, t => target.fieldOfView = start + (endValue - start) * t).Live();
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = default;
            return new Tweener(target, duration, () => start = target.color, t => target.color = LerpColor(start, endValue, t)).Live();
        }

        /// <summary>Kills the tweens started on this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        // ---- helpers

        internal static Tweener Live(this Tweener tween) => DOTween.Add(tween);

        static Tweener Vector(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool snapping)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = get(), t =>
            {
                Vector3 v = start + (end - start) * t;
                set(new Vector3(Snap(v.x, snapping), Snap(v.y, snapping), Snap(v.z, snapping)));
            }).Live();
        }

        internal static Color LerpColor(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        static float Snap(float value, bool snapping) => snapping ? Mathf.Round(value) : value;

        static void AddPath(List<Vector3> points, Vector3[] path, PathType type, int resolution)
        {
            if (type == PathType.CubicBezier)
            {
                int i = 0;
                for (; i + 2 < path.Length; i += 3)
                {
                    Vector3 p0 = points[points.Count - 1], c1 = path[i], c2 = path[i + 1], p3 = path[i + 2];
                    for (int k = 1; k <= resolution; k++)
                    {
                        float t = (float)k / resolution, u = 1 - t;
                        points.Add(u * u * u * p0 + 3 * u * u * t * c1 + 3 * u * t * t * c2 + t * t * t * p3);
                    }
                }
                for (; i < path.Length; i++) points.Add(path[i]);
            }
            else if (type == PathType.CatmullRom)
            {
                var all = new List<Vector3>(points);
                all.AddRange(path);
                for (int s = points.Count - 1; s < all.Count - 1; s++)
                {
                    Vector3 p0 = all[Math.Max(s - 1, 0)], p1 = all[s], p2 = all[s + 1], p3 = all[Math.Min(s + 2, all.Count - 1)];
                    for (int k = 1; k <= resolution; k++)
                    {
                        float t = (float)k / resolution;
                        points.Add(0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t)));
                    }
                }
            }
            else points.AddRange(path);
        }

        static Vector3 PointAt(List<Vector3> points, List<float> lengths, float distance)
        {
            for (int i = 1; i < points.Count; i++)
            {
                if (distance > lengths[i] && i < points.Count - 1) continue;
                float piece = lengths[i] - lengths[i - 1];
                return piece <= 0 ? points[i] : points[i - 1] + (points[i] - points[i - 1]) * ((distance - lengths[i - 1]) / piece);
            }
            return points[0];
        }
    }
}
