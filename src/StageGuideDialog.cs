/*
 * Shows a guide overlay for one stage step (play, item upgrade, stickman upgrade or boost) while
 * pausing the game. Show wires the stage controller into the upgrade buttons, points the
 * StageGuide animation at the button for the guide type, shows only the matching button and slides
 * in the tip. Close reports the two upgrade guides as finished. Reg.OnGuideDialogClose lets other
 * code close the dialog, and OnShowDialog swaps it for another guide type after a short delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageGuideDialog : Dialog<StageGuideDialogContext>
{
    [SerializeField]
    protected Image guideImage;
    [SerializeField]
    StageUpgradeButton itemUpgradeButton;
    [SerializeField]
    StageUpgradeButton stickmanUpgradeButton;
    [SerializeField]
    BoosterButton boosterButton;
    [SerializeField]
    GameObject thinkBox;
    [SerializeField]
    Image thinkItemImage;
    [SerializeField]
    Image thinkAccessoryImage;
    [SerializeField]
    RectTransform tipTransform;
    [SerializeField]
    Button playButton;
    [SerializeField]
    Text playLevel;
    [SerializeField]
    RectTransform panel;

    StageGuide stageGuide;

    public StageGuideDialog()
    {
    }

    // ================================================================================
    // Core.
    // --------------------------------------------------------------------------------
    public override void Show()
    {
        base.Show();

        itemUpgradeButton.stageController = dialogContext.StageController;
        stickmanUpgradeButton.stageController = dialogContext.StageController;

        stageGuide = guideImage.GetComponent<StageGuide>();
        // Runs only when the guide image carries a StageGuide component; types without a case
        // here, such as SecondPlay and ThirdPlay, point at the play button.
        if (stageGuide)
        {
            Transform target = playButton.transform;
            switch (dialogContext.Type)
            {
                case StageGuideType.Play:
                    target = playButton.transform;
                    break;
                case StageGuideType.ItemUpgrade:
                    target = itemUpgradeButton.transform;
                    break;
                case StageGuideType.StickmanUpgrade:
                    target = stickmanUpgradeButton.transform;
                    break;
                case StageGuideType.Boost:
                    target = boosterButton.transform;
                    break;
            }
            stageGuide.SetGuideType(dialogContext.Type, target);
            stageGuide.StartAnim();
        }
        playLevel.text = string.Format("{0}", GameRecord.GetDisplayLevel(GameRecord.CurrentLevel));

        // Show/hide start/upgrade buttons.
        playButton.gameObject.SetActive(dialogContext.Type == StageGuideType.Play || dialogContext.Type == StageGuideType.SecondPlay || dialogContext.Type == StageGuideType.ThirdPlay);
        itemUpgradeButton.gameObject.SetActive(dialogContext.Type == StageGuideType.ItemUpgrade);
        stickmanUpgradeButton.gameObject.SetActive(dialogContext.Type == StageGuideType.StickmanUpgrade);
        boosterButton.gameObject.SetActive(dialogContext.Type == StageGuideType.Boost);

        // Add delegates.
        playButton.onClick.AddListener(OnPlayClicked);

        // The tip is shown only for the item upgrade guide; the think box is turned on for both
        // upgrade guides, with the item or accessory image matching the type.
        tipTransform.gameObject.SetActive(false);
        if (dialogContext.Type == StageGuideType.ItemUpgrade)
        {
            UpgradeItem item = StickUpgradeManager.Instance.GetCurrentUpgradeItem();
            StickUpgradeManager.Instance.StartItemUpgradeGuide(5);
            itemUpgradeButton.SetContent(item, StageUpgradeButtonType.ItemUpgrade, true);
            tipTransform.gameObject.SetActive(true);
            thinkBox.SetActive(true);
            thinkItemImage.gameObject.SetActive(true);
        }
        if (dialogContext.Type == StageGuideType.StickmanUpgrade)
        {
            UpgradeItem item = StickUpgradeManager.Instance.GetCurrentStickmanUpgradeItem();
            StickUpgradeManager.Instance.StartStickUpgradeGuide(5);
            stickmanUpgradeButton.SetContent(item, StageUpgradeButtonType.StickmanUpgrade, true);
            thinkBox.SetActive(true);
            thinkAccessoryImage.gameObject.SetActive(true);
        }
        if (dialogContext.Type == StageGuideType.Boost)
        {
            boosterButton.SetIsFromGuide(true);
        }

        // Ease in the panel.
        tipTransform.anchoredPosition -= new Vector2(1080, 0);
        // The tip is first pushed 1080 units left of its current position, then tweened to x = 0;
        // SetUpdate(true) keeps the tween running once timeScale drops to 0 below.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(tipTransform.DOAnchorPosX(0, 0.25f));
        sequence.SetUpdate(true);

        // Stop.
        Time.timeScale = 0;
        // Lets code outside the dialog close it; OnDestroy removes the listener and restores
        // timeScale.
        Reg.OnGuideDialogClose.AddListener(Close);
    }

    void OnPlayClicked()
    {
        Reg.EventDispatcher.DispatchEvent("start_game");
        SoundHelper.Button();

        Close();
    }

    void OnDestroy()
    {
        Time.timeScale = 1;

        if (stageGuide)
        {
            stageGuide.StopAnim();
        }
        Reg.OnGuideDialogClose.RemoveListener(Close);
    }
    /// <summary>
    /// Finish events are dispatched after base.Close and only for the two upgrade guides.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (dialogContext.Type == StageGuideType.ItemUpgrade)
        {
            Reg.EventDispatcher.DispatchEvent("stage_guide_item_upgrade_finished");
        }
        else if (dialogContext.Type == StageGuideType.StickmanUpgrade)
        {
            Reg.EventDispatcher.DispatchEvent("stage_guide_stickman_upgrade_finished");
        }
    }
    /// <summary>
    /// Closes this guide and, half a second later, opens a new one of the event's type with the
    /// same stage controller; the timer's third argument is StickUpgradeManager.Instance rather
    /// than this closing dialog.
    /// </summary>
    public void OnShowDialog(AppEvent<StageGuideType> evt)
    {
        Close();
        Timer.Schedule(0.5f, () =>
        {
            DialogUtil.ShowDialogWithContext("StageGuideDialog", new StageGuideDialogContext(evt.data, dialogContext.StageController));
        }, StickUpgradeManager.Instance);
    }
}
