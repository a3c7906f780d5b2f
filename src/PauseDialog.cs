using UnityEngine;
using DG.Tweening;
using static Reg;
using SimpleJSON;
using UnityEngine.UI;
using System;

#if SUPER_SDK
using SuperSDKLib;
#endif

public class PauseDialog : Dialog<PauseDialogContext>
{

    [SerializeField]
    protected Image maskImage;
    [SerializeField]
    protected RectTransform panelTransform;
    [SerializeField]
    protected GameObject levelsButton;
    [SerializeField]
    protected GameObject retryButton;
    [SerializeField]
    protected GameObject resumeButton;
    [SerializeField]
    protected Image soundIcon;
    [SerializeField]
    protected Sprite soundOn;
    [SerializeField]
    protected Sprite soundOff;
    [SerializeField]
    protected Image musicIcon;
    [SerializeField]
    protected Sprite musicOn;
    [SerializeField]
    protected Sprite musicOff;

    [Header("go normal btn")]
    [SerializeField]
    protected GameObject goNormalLevelBtn;
    [SerializeField]
    Text levelText;

    [Header("go challenge btn")]
    [SerializeField]
    protected GameObject goChallengeBtn;
    [SerializeField]
    Image challengeIcon;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text progressText;
    [SerializeField]
    Image line;
    [SerializeField]
    Image itemBg;
    [SerializeField]
    Image playBg;

    string pageName;

    public override void Show()
    {
        base.Show();
        soundIcon.sprite = GameOptions.Instance.IsSoundOn ? soundOn : soundOff;
        musicIcon.sprite = GameOptions.Instance.IsMusicOn ? musicOn : musicOff;

        if (dialogContext.IsChallenge)
        {
            goNormalLevelBtn.SetActive(true);
            goChallengeBtn.SetActive(false);

            SceneNavigator.mIsChallenge = false;
            levelText.text = LocalizedText.Format("go_to_level_0", GameRecord.GetDisplayLevel(GameRecord.CurrentLevel));
            SceneNavigator.mIsChallenge = true;
        } 
        else
        {
            if (UserStrategy.IsChallengeUnlocked())
            {
                goNormalLevelBtn.SetActive(false);
                goChallengeBtn.SetActive(false);
            }
        }

        pageName = dialogContext.IsChallenge ? "cl_pause" : "pause";

        panelTransform.localScale = Vector3.forward;
        panelTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);

        Time.timeScale = 0f;
    }

    void SetChallengeGuideUI()
    {
        ChallengeConfig config = ChallengeInfos.Instance.GetCurrentChallengeConfig();
        if (config == null)
        {
            config = ChallengeInfos.Instance.Challenges[0];
        }

        string name = config.DisplayName;
        nameText.text = string.IsNullOrEmpty(name) ? name : name.ToUpper();

        int chapterNumber = ChallengeInfos.Instance.GetPlayingChapter(config.id);
        progressText.text = LocalizedText.Text("challenge") + " " + chapterNumber;

        Sprite sprite = ChallengeInfos.GetChallengeSprite(name);
        if (sprite != null)
        {
            challengeIcon.sprite = sprite;
        }

        Sprite itemBgSprite = ChallengeInfos.GetChallengeItemBgSprite(name);
        if (itemBgSprite != null)
        {
            itemBg.sprite = itemBgSprite;
        }

        Sprite lineSprite = ChallengeInfos.GetChallengeItemLineSprite(name);
        if (lineSprite != null)
        {
            line.sprite = lineSprite;
        }

        Sprite playBgSprite = ChallengeInfos.GetChallengeItemPlayBgSprite(name);
        if (playBgSprite != null)
        {
            playBg.sprite = playBgSprite;
        }
    }

    void OnDestroy()
    {
        Time.timeScale = 1f;
    }

    public void OnLevelListClicked()
    {
        var context = dialogContext;
        Close();
        if (context.IsChallenge)
        {
            SceneNavigator.GotoChanllengeList(false, true);
        }
        else
        {
            UserBehaviour.Instance.RecordFloatHintShow(false);
            UserBehaviour.Instance.SetFreeHintEnable(false);
            UserBehaviour.Instance.RecordAdLoaded(false);
            UserBehaviour.Instance.SetSkipLevelEnable(false);
            UserBehaviour.Instance.RecordSpinButtonShow(false);
            SceneNavigator.GotoLevelList(false, GameRecord.CurrentLevel);
        }

        UserBehaviorUtil.TrackUserBehavior(pageName, "level", true);
        
    }

    public void OnRetryClicked()
    {
        Close();
        EventDispatcher.DispatchEvent("restart_game");
        UserBehaviorUtil.TrackUserBehavior(pageName, "retry", true);
    }

    public void OnResumeClicked()
    {
        Close();
        //BI
        UserBehaviorUtil.TrackUserBehavior(pageName, "pause_play", true);
    }

    public void OnHomeClicked()
    {
        Close();
        UserBehaviour.Instance.RecordFloatHintShow(false);
        UserBehaviour.Instance.SetFreeHintEnable(false);
        UserBehaviour.Instance.RecordAdLoaded(false);
        UserBehaviour.Instance.SetSkipLevelEnable(false);
        UserBehaviour.Instance.RecordSpinButtonShow(false);

        SceneNavigator.GoHome();

        UserBehaviorUtil.TrackUserBehavior(pageName, "back_home", true);
    }

    public void OnSoundClicked()
    {
        GameOptions.Instance.ToggleSound();
        soundIcon.sprite = GameOptions.Instance.IsSoundOn ? soundOn : soundOff;

        UserBehaviorUtil.TrackUserBehavior(pageName, GameOptions.Instance.IsSoundOn ? "ring_on" : "ring_off", true);
    }

    public void OnMusicClicked()
    {
        GameOptions.Instance.ToggleMusic();
        musicIcon.sprite = GameOptions.Instance.IsMusicOn ? musicOn : musicOff;
    }

    public void OnNormalLevelClicked()
    {
        Close();
        SceneNavigator.mIsChallenge = false;
        SceneNavigator.GotoLevel(GameRecord.CurrentLevel, true);

        UserBehaviorUtil.TrackUserBehavior(pageName, "back_normal", true);
    }

    public void OnChallengeClicked()
    {
        Close();
        string name = GameRecord.GetLevelName(GameRecord.CurrentLevel);
        UserBehaviour.Instance.RecordFloatHintShow(false);
        UserBehaviour.Instance.SetFreeHintEnable(false);
        UserBehaviour.Instance.RecordAdLoaded(false);
        UserBehaviour.Instance.SetSkipLevelEnable(false);
        UserBehaviour.Instance.RecordSpinButtonShow(false);
        SceneNavigator.GotoChanllengeList(false, true);

        PlatformUtils.ReportEvent("ch_entry", "pause_dialog", name);

        UserBehaviorUtil.TrackUserBehavior(pageName, "back_challenge", true);
    }
}
