/*
 * Raises the drag threshold in proportion to DPI over 160, never lowering it; 10 pixels at 480 dpi
 * becomes 30.
 */
using UnityEngine;

public class DragThresholdUtil: MonoBehaviour {
    void Start()
    {
        int oldVal = UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold;
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = Mathf.Max(
            oldVal,
            (int)(oldVal * Screen.dpi / 160f)
        );
    }
}
