/*
 * Gives a button a pressed look by shifting its two text labels down 10 units while the pointer is
 * held on it. Pointer events only set isDown. Every frame, Update applies the offset or restores
 * the positions recorded in Start, keeping each label's x unchanged.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VIPButtonObserver : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	[SerializeField]
	protected RectTransform textRectTransform;//宝石上的文字

	[SerializeField]
	protected RectTransform subTextRectTransform;//宝石下面的文字

	private bool isDown = false;

	private float initTextPosY;
	private float initSubTextPosY;


	void Start () {

		// Both transforms must be assigned in the Inspector. The recorded y values are the rest
		// positions that Update returns to.
		initTextPosY = textRectTransform.anchoredPosition.y;

		initSubTextPosY = subTextRectTransform.anchoredPosition.y;
	}
	

	void Update () {

		if (isDown){

			textRectTransform.anchoredPosition = new Vector2(textRectTransform.anchoredPosition.x, initTextPosY - 10);

			subTextRectTransform.anchoredPosition = new Vector2(subTextRectTransform.anchoredPosition.x, initSubTextPosY - 10);
		}

		else{

			textRectTransform.anchoredPosition = new Vector2(textRectTransform.anchoredPosition.x, initTextPosY);

			subTextRectTransform.anchoredPosition = new Vector2(subTextRectTransform.anchoredPosition.x, initSubTextPosY);
		}
	}


	public void OnPointerDown(PointerEventData eventData){

		isDown = true;
	}


	public void OnPointerUp(PointerEventData eventData){

		isDown = false;
	}


	public void OnPointerExit(PointerEventData eventData){

		// Leaving the button counts as a release, so dragging off it restores the labels even
		// without a pointer-up on the button.
		isDown = false;
	}

}
