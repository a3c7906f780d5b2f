// Stands in for UnityEngine.UI's ScrollRect, GridLayoutGroup, GraphicRaycaster, and UnityEngine's RectOffset
// and RectTransformUtility: layout data, no layout pass.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public RectTransform content;
        public RectTransform viewport;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public int constraintCount = 2;
    }

    // Nothing is drawn, so no graphic is ever under a point.
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int top;
    }

    // Canvas units are screen pixels here, so a local point is the offset from the rect's position.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
