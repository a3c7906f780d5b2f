/*
 * Pushes a button's content down by 10 units while a pointer is held on it, and restores it on
 * release or when the pointer leaves. The pointer callbacks only set a flag, and Update rewrites
 * the y position every frame from the value recorded in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class PayButtonObserver : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField] protected RectTransform contentRectTransform;
    private bool isDown = false;
    private float initTextPosY;
    private float initDiscountTextPosY;
    private float initContentPosY;

    /// <summary>
    /// The resting y is read before any press can occur, because Update derives both the pressed
    /// and the resting position from it.
    /// </summary>
    private void Start()
    {
        this.initContentPosY = this.contentRectTransform.anchoredPosition.y;
    }

    private void Update()
    {
        if (isDown)
        {
            this.contentRectTransform.anchoredPosition = new Vector2(this.contentRectTransform.anchoredPosition.x, this.initContentPosY - 10);
        }
        else
        {
            this.contentRectTransform.anchoredPosition = new Vector2(this.contentRectTransform.anchoredPosition.x, this.initContentPosY);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.isDown = false;
    }
}
