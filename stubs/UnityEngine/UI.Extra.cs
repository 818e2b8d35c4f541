// Stand-in for the rest of Unity's UI that the game uses (ScrollRect, Scrollbar, Dropdown,
// GridLayoutGroup, Canvas, RectTransformUtility, Font, Graphic.material): state holders that fire
// their value events; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public partial class Font : Object { }

    public partial class Canvas : Behaviour { }

    public static partial class RectTransformUtility
    {
        /// <summary>
        /// The screen point in the rectangle's own space. With no camera (an overlay canvas) world
        /// units are pixels; with one, the camera's ray through the point meets the rectangle's
        /// plane. False when the ray misses that plane, as in Unity (not whether the point is inside).
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
            {
                var (origin, direction) = cam.ScreenRay(screenPoint);
                Vector3 normal = rect.rotation * Vector3.forward;
                float facing = Vector3.Dot(direction, normal);
                if (Math.Abs(facing) < 1e-6f) return false;
                float t = Vector3.Dot(rect.position - origin, normal) / facing;
                if (t < 0) return false;
                world = origin + direction * t;
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public partial class Graphic
    {
        public virtual Material material { get; set; }
    }

    public partial class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content { get; set; }
        /// <summary>0 is the bottom/left end, 1 the top/right, as in Unity.</summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
        public float horizontalNormalizedPosition { get; set; }
    }

    public partial class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float current;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public partial class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        int current;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        /// <summary>Kept within the options, and onValueChanged raised on a change, as in Unity.</summary>
        public int value
        {
            get => current;
            set
            {
                int v = Mathf.Clamp(value, 0, options.Count - 1);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public abstract partial class LayoutGroup : EventSystems.UIBehaviour { }

    public partial class GridLayoutGroup : LayoutGroup
    {
        public int constraintCount { get; set; } = 2;
    }
}
