// Stand-in for Unity's event system (UnityEngine.EventSystems): the handler interfaces, the event
// data, and EventSystem.RaycastAll as a plain check of the mouse position against the live UI
// graphics' rectangles (screen-space overlay: world units are pixels). The host delivers pointer
// and drag events by calling the handlers itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public partial class EventSystem : UIBehaviour
    {
        /// <summary>The first live EventSystem, as the scene's one would be.</summary>
        public static EventSystem current => FindObjectOfType<EventSystem>();

        /// <summary>
        /// The raycast-target graphics under the pointer, topmost (last drawn) first: a graphic is
        /// hit when the point falls inside its RectTransform's rectangle.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            IEnumerable<UI.Graphic> hits = FindObjectsOfType<UI.Graphic>()
                .Where(g => g.raycastTarget && g.enabled && Contains(g.rectTransform, eventData.position))
                .OrderByDescending(g => DrawOrder(g.transform), Comparer<List<int>>.Create(Compare));
            foreach (UI.Graphic g in hits) raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
        }

        /// <summary>Hierarchy order: the root's place, then each sibling index down to the object.</summary>
        static List<int> DrawOrder(Transform t)
        {
            if (t.parent == null) return new List<int> { Host.GameObjects.IndexOf(t.gameObject) };
            List<int> order = DrawOrder(t.parent);
            order.Add(t.GetSiblingIndex());
            return order;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            }
            return a.Count.CompareTo(b.Count);
        }

        static bool Contains(RectTransform rt, Vector2 screen)
        {
            Vector3 local = rt.InverseTransformPoint(new Vector3(screen.x, screen.y, rt.position.z));
            Rect r = rt.rect;
            return local.x >= r.x && local.x <= r.x + r.width && local.y >= r.y && local.y <= r.y + r.height;
        }
    }
}
