/*
 * A click anywhere on this guide removes it and reports that the first stage guide is finished.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TapToStartGuide : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Destroy(gameObject);
        Reg.EventDispatcher.DispatchEvent("stage_guide_1_finished");
    }
}
