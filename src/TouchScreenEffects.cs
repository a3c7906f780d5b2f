/*
 * Turns screen touches into tap effects and counts them for cheer and level-up events. Each frame,
 * a new touch that is not over a Button, or a finger that has moved at least 1.6 world units since
 * its last effect, spawns an effect and dispatches a per-touch event. The touch's world position
 * is then stored under its finger id. The count rises by at most one per frame. Cheers fires every
 * 10 counts and a level-up event at 100, which restarts counting; a gap of over 3 s between
 * counted touches also restarts it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchScreenEffects : MonoBehaviour
{
    public const float MOVE_TOUCH_DISTANCE = 1.6f;
    public const int TOUCH_COUNT_TO_LEVEL_UP = 100;
    public const int TOUCH_COUNT_BEGIN_CHEERAS = 10;
    public const float TOUCH_COUNT_TIMEOUT = 3f;

    public GameObject effectPrefab;
    public GraphicRaycaster raycaster;

    /// <summary>
    /// Holds the world position of each finger's last effect. An entry is removed when the touch
    /// ends or is cancelled.
    /// </summary>
    private Dictionary<int, Vector3> lastPositions = new Dictionary<int, Vector3>();
    private int touchCount = 0;
    private int touchCheersLastCount = 0;
    /// <summary>
    /// Holds the realtime of the last counted touch, and 0 after a reset.
    /// </summary>
    private float lastTouchTime = 0.0f;

    private void Update()
    {
        HandlerTouch();
    }
       
   /// <summary>
   /// Raycasts the UI at a screen point and returns true only if a hit object itself carries a
   /// Button. Without a raycaster it returns false, so every new touch counts.
   /// </summary>
   private  bool IsPositionInButton(Vector3 position)
    {
        if (raycaster == null)
        {
            return false;
        }

        PointerEventData data = new PointerEventData(null);
        data.position = position;

        List<RaycastResult> objectsClicked = new List<RaycastResult>();
        raycaster.Raycast(data, objectsClicked);

        foreach (RaycastResult result in objectsClicked)
        {
            if(result.gameObject.GetComponent<Button>() != null)
            {
                return true;
            }
        }

        return false;
    }

    private void HandlerTouch()
    {
        if (Input.touchCount == 0)
        {
            return;
        }

        bool touched = false;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

            // The button test uses screen coordinates, while the distance test and the effect use
            // world coordinates.
            if ((touch.phase == TouchPhase.Began && !IsPositionInButton(touch.position))
                || (touch.phase == TouchPhase.Moved && isMovedDistanceReached(touch.fingerId, touchPosition)))
            {
                // The check runs before lastTouchTime is updated, so the gap is measured from the
                // previous counted touch. A touch at 13.5 s after one at 10.0 s restarts the count
                // first.
                ClearTouchCountOnTimeout();

                ShowEffect(touchPosition);

                Reg.EventDispatcher.DispatchEvent("stage_touch_per");

                if (lastPositions.ContainsKey(touch.fingerId))
                {
                    lastPositions.Remove(touch.fingerId);
                }
                lastPositions.Add(touch.fingerId, touchPosition);
                touched = true;
                lastTouchTime = Time.realtimeSinceStartup;
            }


            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (lastPositions.ContainsKey(touch.fingerId))
                {
                    lastPositions.Remove(touch.fingerId);
                }
            }
        }

        // Several fingers counted in one frame add only one.
        if (touched)
        {
            touchCount++;
        }

        Cheers();
    }

    private void HandleMouse()
    {
        if (!Input.GetMouseButton(0))
        {
            return;
        }

        bool touched = false;
        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        int fingerId = -100;

        if ((Input.GetMouseButtonDown(0) && !IsPositionInButton(Input.mousePosition))
            || isMovedDistanceReached(fingerId, touchPosition))
        {
            ClearTouchCountOnTimeout();
            ShowEffect(touchPosition);
            Reg.EventDispatcher.DispatchEvent("stage_touch_per");

            if (lastPositions.ContainsKey(fingerId))
            {
                lastPositions.Remove(fingerId);
            }
            lastPositions.Add(fingerId, touchPosition);
            touched = true;
            lastTouchTime = Time.realtimeSinceStartup;
        }

        if (touched)
        {
            touchCount++;
        }

        Cheers();
    }

    private void ShowEffect(Vector3 touchPosition)
    {
        GameObject g = Instantiate(effectPrefab, transform);
        g.transform.position = touchPosition;

        // The timer uses realtime, so the effect disappears after 2 s whatever the time scale.
        Timer.ScheduleRealtime(2.0f, () =>
        {
            Destroy(g);
        }, this);
    }

    /// <summary>
    /// A finger with no stored entry never counts as moved. A touch that began over a button
    /// therefore never spawns effects while it drags.
    /// </summary>
    private bool isMovedDistanceReached(int fingerId, Vector3 currentPosition)
    {
        if (lastPositions.Count == 0)
        {
            return false;
        }

        if (!lastPositions.ContainsKey(fingerId))
        {
                 return false;
        }

        Vector3 lastPosition = lastPositions[fingerId];
    
        float distance = Vector3.Distance(lastPosition, currentPosition);

        return distance >= MOVE_TOUCH_DISTANCE;
    }

    /// <summary>
    /// With counts 10 and 20, a cheer fires and touchCheersLastCount follows. At 100 only the
    /// level-up fires and all counters reset.
    /// </summary>
    private void Cheers()
    {
        if (touchCount >= TOUCH_COUNT_TO_LEVEL_UP)
        {
            Reg.EventDispatcher.DispatchEvent("stage_touch_count_reach_1");
            ResetTouchCount();
        }
        else if (touchCount - touchCheersLastCount >= TOUCH_COUNT_BEGIN_CHEERAS)
        {
            touchCheersLastCount = touchCount;
            Reg.EventDispatcher.DispatchEvent("stage_touch_count_up");
        }
    }

    private void ClearTouchCountOnTimeout()
    {
        if (Time.realtimeSinceStartup - lastTouchTime > TOUCH_COUNT_TIMEOUT)
        {
            ResetTouchCount();
        }
    }

    private void ResetTouchCount()
    {
        touchCheersLastCount = 0;
        lastTouchTime = 0;
        touchCount = 0;
    }
}
