/*
 * Pops in a gift offer; confirming plays a 200-coin gain from the coin image's position, requests
 * notification permission and closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NotificationGuideGiftDialog : Dialog
{
    public Transform dialogContainer;
    public Transform coinImageTransform;
    public override void Show()
    {
        base.Show();
        dialogContainer.localScale = Vector3.forward;
        // This tween is not set to unscaled time, so it only plays while Time.timeScale is above
        // zero.
        Sequence tweener = DOTween.Sequence();
        tweener.Append(this.dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
    }

    public void OnOKButtonClicked()
    {
        AddCoinsAnimation.AddCoins(200, coinImageTransform.transform.position, true);
        PlatformUtils.RequestNotification();
        Close();
    }
}
