// Stand-in for Daniel Lochner's Simple Scroll-Snap (DanielLochner.Assets.SimpleScrollSnap): the
// panels are the children of `content` (this object's when unset), laid out one after another
// along one axis at the first panel's size. Velocity scrolls them; it slows down with
// `decelerationRate` (the fraction of speed kept after one second) and, once below `snapSpeed`,
// the view glides onto the nearest panel, which becomes CurrentPanel. With infiniteScrolling the
// panels wrap round; without it the scroll stops at the first and last panel.
using System;
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
        public RectTransform content;
        public bool vertical;
        public bool infiniteScrolling;
        public float decelerationRate = 0.135f;
        public float snapSpeed = 100f;

        float position;
        float speed;

        /// <summary>Scroll speed in units a second; only the component along the panels' axis moves them.</summary>
        public Vector2 Velocity
        {
            get => vertical ? new Vector2(0, speed) : new Vector2(-speed, 0);
            set => speed = vertical ? value.y : -value.x;
        }

        public int CurrentPanel { get; private set; }

        RectTransform Content => content != null ? content : (RectTransform)transform;
        int Count => Content.childCount;
        float PanelSize
        {
            get
            {
                if (Count == 0) return 1f;
                Vector2 size = ((RectTransform)Content.GetChild(0)).sizeDelta;
                return Math.Max(1f, vertical ? size.y : size.x);
            }
        }

        void Update()
        {
            if (Count == 0) return;
            float size = PanelSize, last = (Count - 1) * size;
            float dt = Time.deltaTime;
            if (Math.Abs(speed) >= snapSpeed)
            {
                position += speed * dt;
                speed *= Mathf.Pow(decelerationRate, dt);
            }
            else
            {
                speed = 0;
                float target = Mathf.Round(position / size) * size;
                position = Mathf.MoveTowards(position, target, Math.Max(snapSpeed, Math.Abs(target - position) * 10f) * dt);
            }
            if (infiniteScrolling) position = Mathf.Repeat(position, Count * size);
            else if (position < 0 || position > last) { position = Mathf.Clamp(position, 0, last); speed = 0; }
            int nearest = Mathf.RoundToInt(position / size);
            CurrentPanel = infiniteScrolling ? nearest % Count : Mathf.Clamp(nearest, 0, Count - 1);
            for (int i = 0; i < Count; i++)
            {
                float at = i * size - position;
                if (infiniteScrolling && at < -Count * size / 2) at += Count * size;
                ((RectTransform)Content.GetChild(i)).anchoredPosition = vertical ? new Vector2(0, -at) : new Vector2(at, 0);
            }
        }
    }
}
