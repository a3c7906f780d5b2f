
/*
 * Scales in a guide dialog; its play button closes it, clears the first-play flag once, opens the
 * current level and reports the two upgrade totals to analytics.
 */
using SimpleJSON;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PlayGameGuideDialog : Dialog
{
    public Transform dialogContainer;

	public override void Show ()
	{
		base.Show ();
        // Scale (0,0,1) hides the container flat before it tweens to full size with an overshoot
        // ease.
        dialogContainer.localScale = Vector3.forward;
        Sequence seq = DOTween.Sequence();
        seq.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
	}

    public void OnPlayButtonClicked()
    {
        Close();
        // Only the first play clears the flag and turns on user-behavior recording.
        if (CPlayerPrefs.IsFirstTimePlay())
        {
            CPlayerPrefs.SetFirstTimePlay(false);
            Reg.isRecordUserBehavior = true;
        }
        SceneNavigator.GotoLevel(GameRecord.CurrentLevel, true);
        JSONObject json = new JSONObject();
        json.Add("level_name", GameRecord.GetLevelName(GameRecord.CurrentLevel));
        json.Add("item_upgrade_level", StickUpgradeManager.Instance.GetTotalItemUpgradeLevel().ToString());
        json.Add("stickman_upgrade_level", StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel().ToString());
        FirebaseAnalyticsUtil.SendEvent("hint_play", json.ToString());
        // The label joins the totals with an underscore; item 3 and stickman 5 give "3_5".
        PlatformUtils.ReportEvent("hint_dialog", "play", StickUpgradeManager.Instance.GetTotalItemUpgradeLevel() + "_" + StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel());
    }
}
