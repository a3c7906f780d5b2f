/*
 * Plays a swipe hint until the first stage touch event, then sets the animator's "shouldExit"
 * flag. DestroyAnimation removes the hint and dispatches "stage_guide_2_finished".
 */
using DG.Tweening;
using Dispatch;
using UnityEngine;

public class StageSwipeGuide : MonoBehaviour
{
    [SerializeField]
    Canvas canvas;

    // Use this for initialization
    void Start ()
    {
        // A canvas that renders through a camera needs one assigned; the main camera is used.
        canvas.worldCamera = Camera.main;

        Reg.EventDispatcher.AddEventListener<AppEvent>("stage_touch_count_up", OnTouchCountUp);
    }

    private void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("stage_touch_count_up", OnTouchCountUp);
    }

    private void OnTouchCountUp(AppEvent appEvent)
    {
        this.GetComponent<Animator>().SetBool("shouldExit", true);
    }

    public void DestroyAnimation()
    {
        // Destroy takes effect at the end of the frame, so the dispatch after it still runs.
        Destroy(this.gameObject);
        Reg.EventDispatcher.DispatchEvent("stage_guide_2_finished");
    }

}
