/*
 * Shows a short banner that tells the player how few pass the level, then closes itself. Show sets
 * the localized pass-rate subtitle, pauses the game and runs one unscaled tween sequence. The
 * sequence opens the container, slides the image and title in, holds them for 2.5 seconds, slides
 * them out, collapses the container and finally calls Close.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HardLevelDialogContext : DialogContext
{
	public HardLevelDialogContext(float passRate) : base(null)
	{
		PassRate = passRate;
	}

	public float PassRate { get; protected set; }
}

public class HardLevelDialog : Dialog<HardLevelDialogContext>
{
	[SerializeField] private Transform dialogContainer;
	[SerializeField] private Image bgImage;
	[SerializeField] private Image image;
	[SerializeField] private Text title;
	[SerializeField] private Text subTitle;
	private Sequence tweener;

	public override void Show()
	{
		base.Show();

		subTitle.text = LocalizedText.Format("only_0_passed",dialogContext.PassRate);

		Vector3 scale = dialogContainer.localScale;
		scale.y = 0.6f;
		dialogContainer.localScale = scale;

		tweener = DOTween.Sequence();
		tweener.Append(dialogContainer.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack));
		tweener.AppendInterval(0.1f);
		// Joined to the preceding 0.1-second interval, so the slide-in starts with that pause
		// rather than after it.
		tweener.Join(image.rectTransform.DOAnchorPosX(-256, 0.18f, true).SetEase(Ease.InOutFlash));
		tweener.Join(title.rectTransform.DOAnchorPosX(120, 0.18f, true).SetEase(Ease.InOutFlash));
		tweener.AppendInterval(2.5f);
		tweener.Append(image.rectTransform.DOAnchorPosX(660, 0.25f, true).SetEase(Ease.InOutFlash));
		tweener.Join(title.rectTransform.DOAnchorPosX(-900, 0.25f, true).SetEase(Ease.InOutFlash));
		tweener.AppendInterval(0.15f);
		// Joined to the 0.15-second interval, so the collapse starts together with the slide-out
		// pause.
		tweener.Join(dialogContainer.DOScaleY(0f, 0.25f).SetEase(Ease.OutBack));
		tweener.AppendCallback(() =>
		{
			Close();
		});
		tweener.SetUpdate(true);
		Time.timeScale = 0f;
	}

	private void OnDestroy()
	{
		// Restores time even if the dialog is destroyed without Close.
		Time.timeScale = 1f;
	}

	public override void Close()
	{
		base.Close();
		tweener.Kill();
		tweener = null;
		Time.timeScale = 1f;
	}
}
