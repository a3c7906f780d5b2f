using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BasePageController : MonoBehaviour
{
    // slides the previous page's screenshot away by offset; false when no transition is showing
    protected bool MoveAwayTransitionImage(float offset)
    {
        // GameObject.Find sees only active objects, so an inactive transition canvas also gives
        // false.
        GameObject transitionObject = GameObject.Find("TransitionCanvas(Clone)");
        if (transitionObject == null)
        {
            return false;
        }
        RawImage transitionImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        if (transitionImage == null)
        {
            return false;
        }
        // The canvas is destroyed only when the tween completes, so the old page's screenshot
        // stays visible while it slides.
        transitionImage.transform.DOMoveX(transitionImage.transform.position.x + offset, TransitionHelper.PageTransitionDuration).OnComplete(() =>
        {
            Destroy(transitionObject);
        });
        return true;
    }

    // moves the object at path back by offset, then slides it into place
    protected void MoveIn(string path, float offset)
    {
        GameObject obj = GameObject.Find(path);
        if (obj == null)
        {
            return;
        }
        Vector3 pos = obj.transform.position;
        // Shift back first, then tween to the old x, so the object ends where the layout put it;
        // e.g. x 0, offset 5: starts at -5, ends at 0.
        pos.x -= offset;
        obj.transform.position = pos;
        obj.transform.DOMoveX(pos.x + offset, TransitionHelper.PageTransitionDuration);
    }
}
