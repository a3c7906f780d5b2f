// Stands in for UnityEngine.EventSystems: the scene's EventSystem and its input module for the one finger,
// pointer data and handler interfaces.
using System;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static PointerEventData pointer;
        static GameObject pressed;
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 10;
        void OnEnable() => current = this;
        void OnDisable() { if (current == this) current = null; }

        // each frame (Host.Frame): a press goes to the nearest handler of OnPointerDown (else of OnPointerClick) from
        // the topmost graphic under it up; the lift goes to that one, and clicks it if it is still under the finger
        internal static void Process()
        {
            if (Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                pointer = new PointerEventData(current);
                pointer.position = touch.position;
                GameObject hit = Hit(touch.position);
                pressed = Handler<IPointerDownHandler>(hit);
                if (pressed != null) Send<IPointerDownHandler>(pressed, delegate (IPointerDownHandler h) { h.OnPointerDown(pointer); });
                else pressed = Handler<IPointerClickHandler>(hit);
            }
            else if (pressed != null)
            {
                GameObject target = pressed;
                pressed = null;
                Send<IPointerUpHandler>(target, delegate (IPointerUpHandler h) { h.OnPointerUp(pointer); });
                if (Handler<IPointerClickHandler>(Hit(touch.position)) == target)
                    Send<IPointerClickHandler>(target, delegate (IPointerClickHandler h) { h.OnPointerClick(pointer); });
            }
        }

        // the topmost active graphic under the point: the last in hierarchy order whose rect holds it
        static GameObject Hit(Vector2 point)
        {
            GameObject top = null;
            foreach (Graphic g in Host.Live<Graphic>())
            {
                Vector2 local;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(g.rectTransform, point, null, out local);
                if (g.enabled && g.rectTransform.rect.Contains(local)) top = g.gameObject;
            }
            return top;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (T h in t.gameObject.GetComponents<T>())
                    if (Hears(h)) return t.gameObject;
            return null;
        }

        // as Unity's ExecuteEvents: a handler's exception is logged
        static void Send<T>(GameObject go, Action<T> call)
        {
            foreach (T h in go.GetComponents<T>())
                if (Hears(h))
                    try { call(h); } catch (Exception e) { Host.Report(e); }
        }

        // as Unity sends events only to active and enabled behaviours
        static bool Hears(object handler)
        {
            Behaviour b = handler as Behaviour;
            return b == null || b.isActiveAndEnabled;
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
