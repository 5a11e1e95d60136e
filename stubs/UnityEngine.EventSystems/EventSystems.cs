// Stand-in for the engine's event system (UnityEngine.EventSystems): pointer data, the pointer
// handler interfaces and a UI hit test. An element is hit where its rect (its world position and
// size) takes in the point, it is a raycast target and it is shown (no canvas above it is off and
// no group above it blocks raycasts); elements with no size, as the blank placeholders are, are
// never hit by a point, but a tap on a shown element is delivered (StandIn.Tap).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventSystem
    {
        private static EventSystem currentSystem = new EventSystem();

        public static EventSystem current => currentSystem;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (Graphic g in StandIn.FindAll<Graphic>())
            {
                if (!g.isActiveAndEnabled || !g.raycastTarget || !Shown(g.transform)) continue;
                RectTransform rt = g.rectTransform;
                Vector3 p = rt.position;
                Rect r = rt.rect;
                if (new Rect(p.x + r.x, p.y + r.y, r.width, r.height).Contains(eventData.position) && r.width > 0f && r.height > 0f)
                    raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
            }
        }

        /// <summary>Whether a pointer can reach the object: it is active, its own graphic (if any) takes raycasts, and no canvas above it is off and no group above it blocks.</summary>
        internal static bool Reaches(GameObject target)
        {
            if (!target.activeInHierarchy) return false;
            foreach (Graphic g in target.GetComponents<Graphic>())
                if (!g.enabled || !g.raycastTarget) return false;
            return Shown(target.transform);
        }

        private static bool Shown(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                foreach (CanvasGroup cg in t.gameObject.GetComponents<CanvasGroup>())
                    if (!cg.blocksRaycasts) return false;
                foreach (Canvas canvas in t.gameObject.GetComponents<Canvas>())
                    if (!canvas.enabled) return false;
            }
            return true;
        }

        internal static void ResetState() => currentSystem = new EventSystem();
    }
}
