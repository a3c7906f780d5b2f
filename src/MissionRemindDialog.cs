/*
 * Pops up a reminder that shows the context's limited count as "x N". It pauses the game while
 * open, then on close restores time and runs the context's close callback.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MissionRemindDialog : Dialog<MissionRemindDialogContext> {

	[SerializeField]  private  Transform  dialogContainer;

	[SerializeField]  Text limitedNum;

	private Sequence tweener;

	// 游戏暂停时显示对话框，游戏是否恢复运行
	private bool resumeGameOnDestroy = true;

	public override void Show()
	{
		base.Show();

		// 初始时为0
		this.dialogContainer.localScale = Vector3.forward;

		tweener = DOTween.Sequence ();
		tweener.Append(this.dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));

		// Runs the pop-in tween on unscaled time, because Time.timeScale is set to 0 just below
		// and a scaled tween would not move.
		tweener.SetUpdate (true);

		// 游戏暂停
		Time.timeScale = 0;

		limitedNum.text = string.Format("x {0}", this.dialogContext.limitedNum);


	}

	private void OnDestroy()
	{
		if(resumeGameOnDestroy)
		{
			// 游戏恢复
			Time.timeScale = 1;
		}
	}

	public void OnCloseClicked()
	{
		Close();
	}

	public void OnButtonClick()
	{

		Close();
	}


	public override void Close ()
	{
		tweener.Kill(false);
		tweener = null;

		// 游戏恢复
		Time.timeScale = 1;

		// Close has already restored the time scale, so this flag tells OnDestroy not to do it
		// again.
		resumeGameOnDestroy = false;
		base.Close();

		// 提示对话框被关闭
		// 制定的行为..
		if(dialogContext.ActionClose != null)
			dialogContext.ActionClose();


	}
}
