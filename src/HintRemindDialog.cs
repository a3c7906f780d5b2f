/*
 * Asks the player to spend 200 coins on a hint while the game is paused. Confirming charges the
 * coins, invokes Reg.OnHintCost and marks a hint as used. It also saves a preference flag when the
 * don't-remind toggle is on. Close restores timeScale before the base close, so OnDestroy resumes
 * time only when Close was skipped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HintRemindDialog : Dialog
{
	[SerializeField] private Transform	dialogContainer;
	[SerializeField] private Image 		noRemindYesImage;

	private bool hasReward;
	private bool shownWatchADLoading;
	private bool isShowRewardAnim;
	private int multiple;
	private int initReward;
	private bool isRewarded;
	private bool isClickVideoBtn;
	private Sequence tweener;

	public static bool isClosed;
	protected float duration = 0.45f;
	private bool resumeGameOnDestroy = true;

	private bool noRemindAgain = true;

	public override void Show()
	{
		base.Show();
		initReward = 500;
		dialogContainer.localScale = Vector3.forward;
		tweener = DOTween.Sequence();
		tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
		tweener.SetUpdate(true);
		Time.timeScale = 0f;
		isClosed = false;
	}

	private void OnDestroy()
	{
        if (resumeGameOnDestroy)
        {
		    Time.timeScale = 1f;
        }
	}

	public void OnCloseClicked()
	{
		Close();
	}

	public void OnCostButtonClick()
	{
		// The toggle starts on, so the prompt is recorded as shown unless the player unticks it.
		if (noRemindAgain)
		{
			CPlayerPrefs.SetBool("shown_cost_coins_for_hint", true);
			CPlayerPrefs.Save();
		}
		GameRecord.CostCoins(200);
		Reg.OnHintCost.Invoke();
		CPlayerPrefs.SetUsedHint(true);
		Close();
	}

	public void OnNoRemindClicked()
	{
		// Each click flips the toggle and its check mark together.
		noRemindAgain = !noRemindAgain;
		noRemindYesImage.gameObject.SetActive(noRemindAgain);
	}

	public override void Close()
	{
		tweener.Kill();
		tweener = null;
		isClosed = true;
		Time.timeScale = 1f;
        resumeGameOnDestroy = false;
		base.Close();

	}
}
