/*
 * Gives pressed feedback to an object. Awake records its resting local scale, pointer down tweens
 * it to 110% of that over 0.1 s, and pointer up or exit tweens it back. Every tween runs on
 * unscaled time, so the effect also works while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ScaleOnPressedEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    Vector3 scale;
	void Awake()
	{
        // Each press scales from this stored rest value, so repeated presses do not compound the
        // size.
        scale = transform.localScale;
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.DOScale(1.1f * scale, 0.1f).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.DOScale(scale, 0.1f).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(scale, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Returns true only when a "NextChapterButton" object with a Button exists and that button is
    /// not interactable.
    /// </summary>
    private bool OnHandleNextChapterButtonClicked()
    {
        var nextChapterButton = GetNextChapterButton();
        if (nextChapterButton != null && !nextChapterButton.interactable)
            return true;	
        return false;
    }

    private Button GetNextChapterButton()
    {
        // GameObject.Find matches only active objects by name, so an inactive button also yields
        // false.
        GameObject go = GameObject.Find("NextChapterButton");
        if (go != null)
            return go.GetComponent<Button>();
        return null;
    }
}
