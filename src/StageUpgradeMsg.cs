/*
 * Plays a stage level-up announcement in two phases. Show dims the background, slides a banner in
 * from the left, holds it, and slides it out to the right; its completion then runs ShowDialog,
 * which reveals the station name and image for the current stage level. OnOkButtonClick fades the
 * background, dispatches the stage level-up event and destroys the object. Every sequence uses
 * SetUpdate(true), so it runs on unscaled time and keeps playing while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageUpgradeMsg : MonoBehaviour
{

    [SerializeField]
    private Image background;

    [SerializeField]
    private GameObject newLocationMsg;

    [SerializeField]
    private GameObject stationDialog;

    [SerializeField]
    private GameObject stationBanner;

    [SerializeField]
    private Text stationName;

    [SerializeField]
    private Image shining;

    [SerializeField]
    private Image locationImg;

    [SerializeField]
    private Image locationImgMask;

    [SerializeField]
    private Button okButton;

    [SerializeField]
    private Sprite[] stageImages;

    public void Show()
    {
        gameObject.SetActive(true);
        stationDialog.SetActive(false);

        Color backgroundColor = background.color;
        backgroundColor.a = 0f;
        background.color = backgroundColor;

        RectTransform rectTransform = newLocationMsg.GetComponent<RectTransform>();
        Vector2 pos = rectTransform.anchoredPosition;
        // The banner starts 1200 units left. It enters over 0.5 s, holds for 1.8 s and leaves over
        // 0.2 s, so the dialog appears at 2.5 s.
        pos.x = -1200;
        rectTransform.anchoredPosition = pos;

        Sequence sequence = DOTween.Sequence();
        sequence.Append(background.DOFade(0.65f, 0.5f));
        sequence.Join(rectTransform.DOLocalMoveX(0, 0.5f).SetEase(Ease.InCubic));
        sequence.AppendInterval(1.8f);
        sequence.Append(rectTransform.DOLocalMoveX(1200, 0.2f).SetEase(Ease.InQuint));
        sequence.SetUpdate(true);
        sequence.OnComplete(() =>
        {
            ShowDialog();
        });

    }

    private void ShowDialog()
    {
        stationDialog.SetActive(true);

        int stageLevel = StickUpgradeManager.Instance.GetStageLevel();
        int maxImagesLength = StickUpgradeManager.Instance.GetStageLevels().Length;

        StickStageLevel stickStageLevel = StickUpgradeManager.Instance.GetStageLevelInfo(stageLevel);
        stationName.text = stickStageLevel.name;
        // Stage levels are treated as 1-based and clamped to the number of stage levels. Level 7
        // with 5 levels uses stageImages[4].
        locationImg.sprite = stageImages[(stageLevel > maxImagesLength ? maxImagesLength : stageLevel) - 1];

        locationImgMask.transform.localScale = Vector3.zero;
        Color shiningColor = shining.color;
        shiningColor.a = 0f;
        shining.color = shiningColor;

        Sequence sequence = DOTween.Sequence();
        sequence.Append(shining.DOFade(1.0f, 1f));
        sequence.Join(locationImgMask.transform.DOScale(1f, 0.45f).SetEase(Ease.InCubic));
        sequence.SetUpdate(true);
    }

    public void OnOkButtonClick()
    {
        // Disabling the button stops repeated clicks from starting more fades and dispatching the
        // event again.
        okButton.interactable = false;
        background.DOFade(0f, 0.2f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            Reg.EventDispatcher.DispatchEvent("stage_level_up_stage");

            Destroy(gameObject);
        });
        PlatformUtils.ReportEvent(
            "stage", 
            "upgrade_stage", 
            StickUpgradeManager.Instance.GetStageLevel().ToString()
        );
    }
}
