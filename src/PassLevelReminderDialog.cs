/*
 * Pauses the game behind a pop-in reminder. Closing it restores time and sets the static isClosed
 * flag for other code to read. On destruction it either dispatches go_next_level or returns to the
 * level list at the current level, depending on isGoNextLevel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PassLevelReminderDialog : Dialog 
{
	[SerializeField]  private  Transform  dialogContainer;

	[SerializeField]  Text clockText;

	private Sequence tweener;

	private bool isGoNextLevel;

	/// <summary>
	/// Static, so it is shared by every instance and reset to false each time one is shown.
	/// </summary>
	public static bool isClosed = false;

	// 游戏暂停时显示对话框，游戏是否恢复运行
	private bool resumeGameOnDestroy = true;

	public override void Show()
	{
		base.Show();

		this.dialogContainer.localScale = Vector3.forward;

		tweener = DOTween.Sequence();
		tweener.Append(this.dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));

		tweener.SetUpdate (true);

		RefreshClockText ();

		// 游戏暂停
		Time.timeScale = 0;

		isClosed = false;
	}

	void  Update()
	{
		RefreshClockText ();
	}

	void RefreshClockText()
	{
	}

	private void OnDestroy()
	{
		if(resumeGameOnDestroy)
		{
			// 游戏恢复
			Time.timeScale = 1;
		}

		if (isGoNextLevel) {
			Reg.EventDispatcher.DispatchEvent<AppEvent> (new AppEvent ("go_next_level"));
		} else {
			SceneNavigator.GotoLevelList (false, GameRecord.CurrentLevel);
		}
	}

	public void OnCloseClicked()
	{
		Close();
	}

	public override void Close ()
	{
		tweener.Kill(false);
		tweener = null;

		isClosed = true;	

		// 游戏恢复
		Time.timeScale = 1;

		resumeGameOnDestroy = false;
		base.Close();
	}
}
