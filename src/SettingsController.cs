/*
 * Drives the settings page: it mirrors the sound, music and notification options into switches,
 * shows version and language, and offers data sync, restore, rating, sharing and contact actions.
 * Start fills the UI, plays the slide-in transition and subscribes to language, payment,
 * FB-connect and record-sync events. OnDestroy removes those same five listeners, so the two lists
 * must be kept in step. Save and load controls appear once an FB connection is detected, and sync
 * results come back through the upload and load callbacks.
 */
using Controllers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : BasePageController
{
    [SerializeField] Text versionText;
    [SerializeField] Switch soundSwitch;
    [SerializeField] Switch musicSwitch;
    [SerializeField] Switch notificationSwitch;
    [SerializeField] Text langText;
    [SerializeField] Button saveButton;
    [SerializeField] Button loadButton;
    [SerializeField] GameObject fbConnectObject;

    [Header("FeaturesControll")]
    [SerializeField] GameObject logoObj;
    [SerializeField] GameObject loginObj;

    void Start()
    {
        versionText.text = PlatformUtils.GetVersionName();
        langText.text = LanguageManager.Instance.GetDisplayLang();

        soundSwitch.GetComponent<Button>().onClick.AddListener(OnSoundSwitchClicked);
        // Reset seeds each switch from the stored option before any click, so the first Toggle
        // flips from the persisted state.
        soundSwitch.Reset(GameOptions.Instance.IsSoundOn);
        musicSwitch.GetComponent<Button>().onClick.AddListener(OnMusicSwitchClicked);
        musicSwitch.Reset(GameOptions.Instance.IsMusicOn);
        notificationSwitch.GetComponent<Button>().onClick.AddListener(OnNotificationSwitchClicked);
        notificationSwitch.Reset(GameOptions.Instance.IsNotificationOn);

        SlideIn();

        Reg.OnLanguageChanged.AddListener(OnLanguageChanged);
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
        Reg.OnFBConnected.AddListener(OnFBConnected);
        Reg.OnUploadRecordComplete.AddListener(OnUploadRecordComplete);
        Reg.OnLoadRecordComplete.AddListener(OnLoadRecordComplete);

        // Runs after OnFBConnected is subscribed, so a connection that already exists is shown now
        // and a later one through the callback.
        CheckFBConnect();

        ShowVIPFeatures();
    }

    void OnDestroy()
    {
        Reg.OnLanguageChanged.RemoveListener(OnLanguageChanged);
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
        Reg.OnFBConnected.RemoveListener(OnFBConnected);
        Reg.OnUploadRecordComplete.RemoveListener(OnUploadRecordComplete);
        Reg.OnLoadRecordComplete.RemoveListener(OnLoadRecordComplete);
    }

    private void SlideIn()
    {
        // Negative screen width: the panel is first pushed one screen width right, then tweened
        // back to its starting x, while the transition image slides one screen width left over the
        // same duration.
        int width = -Screen.width;
		GameObject panelObj = GameObject.Find("Canvas/Panel");
        GameObject transitionObject = GameObject.Find("TransitionCanvas(Clone)");

        // Without the transition canvas left by the previous page nothing animates and the panel
        // stays where it is.
        if (transitionObject == null) { return; }

        RawImage transitionImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        if (transitionImage == null) { return; }

        if (panelObj != null)
        {
            Vector2 pos = panelObj.transform.position;

            pos.x = pos.x - width;
            panelObj.transform.position = pos;
            panelObj.transform.DOMoveX(pos.x + width, TransitionHelper.PageTransitionDuration);
        }

        transitionImage.transform.DOMoveX(transitionImage.transform.position.x + width, TransitionHelper.PageTransitionDuration).OnComplete(() =>
        {
            // The transition canvas is destroyed only after its image has slid off screen.
            Destroy(transitionObject);
        });
    }

    void OnPaySuccess(AppEvent<string> appEvent)
    {
        // Only the shop bundle SKU opens the 500-coin reward dialog; any other SKU, including the
        // non-shop bundle, is ignored.
        if (appEvent.data == PaymentController.Instance.GetSuperiouBundleSku(true))
        {
            DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
            CPlayerPrefs.RecordRewardCoinGotTime();
        }
    }

    void OnLanguageChanged()
    {
        langText.text = LanguageManager.Instance.GetDisplayLang();
    }

    void OnSoundSwitchClicked()
    {
        // The switch visual and the stored option flip separately; they stay matched only because
        // Start seeded the switch from GameOptions.
        soundSwitch.Toggle();
        GameOptions.Instance.ToggleSound();
    }

    void OnMusicSwitchClicked()
    {
        musicSwitch.Toggle();
        GameOptions.Instance.ToggleMusic();
    }

    void OnNotificationSwitchClicked()
    {
        notificationSwitch.Toggle();
        // Unlike sound and music, the notification option is written from the switch's new value
        // rather than toggled inside GameOptions.
        GameOptions.Instance.IsNotificationOn = notificationSwitch.IsOn;
    }

    public void OnLangClicked()
    {
        DialogUtil.ShowDialog("LangDialog");
    }

    public void OnRestoreClicked()
    {
        PaymentController.Instance.RestorePurchases();
    }

    public void OnFBConnectClicked()
    {
        DataSyncMonitor.Instance.FBConnect();
        PlatformUtils.ReportEvent("sync", "fbconnect", "click");
    }

    public void OnSaveDataClicked()
    {
        // Without an FB connection the click does nothing and no event is reported.
        if (DataSyncMonitor.Instance.IsFBConnected()) {
            DataSyncMonitor.Instance.UploadRecordData();
            PlatformUtils.ReportEvent("sync", "save", "click");
        }
    }

    public void OnLoadDataClicked()
    {
        if (DataSyncMonitor.Instance.IsFBConnected()) {
            DataSyncMonitor.Instance.LoadRecordData();
            PlatformUtils.ReportEvent("sync", "load", "click");
        }
    }

    public void OnContactClicked()
    {
        SoundHelper.Button();
        PlatformUtils.ContactUs();
    }

    public void OnRateClicked()
    {
        SoundHelper.Button();
        PlatformUtils.RateUs();
    }

    public void OnShareClicked()
    {
        SoundHelper.Button();
        PlatformUtils.ShareApp();
    }

    public void OnBackClicked()
    {
        SceneNavigator.GoHome();
    }

    /// <summary>
    /// Only reveals the save and load buttons; nothing here hides them again, so their starting
    /// visibility comes from the scene.
    /// </summary>
    void CheckFBConnect() {
        if (DataSyncMonitor.Instance.IsFBConnected()) {
            fbConnectObject.SetActive(false);
            saveButton.gameObject.SetActive(true);
            loadButton.gameObject.SetActive(true);
        }
    }

    void OnFBConnected() {
        PlatformUtils.ReportEvent("sync", "fbconnect", "success");
        CheckFBConnect();
    }

    void OnUploadRecordComplete(bool success) {
        // The same success flag picks both the toast text and the reported label.
        PlatformUtils.showToastAndroid(success ? "Upload successful" : "Upload failed");
        PlatformUtils.ReportEvent("sync", "save", success ? "success" : "failed");
    }

    void OnLoadRecordComplete(string recordJson) {
        GameRecord.RestoreRecordData(recordJson);
    }

    private void ShowVIPFeatures()
    {
        var isShowVIP = PlatformUtils.IsShowVIPFeatures();
        // Logo and login are exclusive: exactly one of them is active, depending on
        // IsShowVIPFeatures.
        logoObj.SetActive(!isShowVIP);
        loginObj.SetActive(isShowVIP);
    }
}
