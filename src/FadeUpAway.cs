/*
 * Shows a floating text label that rises 100 units over 1.2 s, fades out, then destroys itself.
 * ShowText sets the text right after instantiating, before Start runs, so the label animates with
 * its message already in place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fade and float up away text object,
/// typically used to display message when gain coins
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(RectTransform))]
public class FadeUpAway : MonoBehaviour {

    [SerializeField]
    private Text infoText;

    // Use this for initialization
    private void Start()
    {
        var canvasGroup = GetComponent<CanvasGroup>();
        // The fade runs from 0.2 s to 1.2 s, so it ends together with the rise.
        canvasGroup.DOFade(0, 1).SetDelay(0.2f);

        var rectTransform = GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            rectTransform.DOAnchorPosY(rectTransform.anchoredPosition.y + 100, 1.2f).SetUpdate(true).OnComplete(() => {
                Destroy(gameObject);
            });
        }
    }

    public void SetText(string text) {
        // Falls back to a Text on the same object when the field is not assigned in the inspector.
        if (infoText == null) {
            infoText = GetComponent<Text>();
        }

        infoText.text = text;
    }

    public static void ShowText(Transform parent, string text) {
        FadeUpAway go = Resources.Load<FadeUpAway>("Prefabs/FloatText");

        FadeUpAway itemGo = Instantiate<FadeUpAway>(go, parent);
        


        itemGo.SetText(text);
    }
}
