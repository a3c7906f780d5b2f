/*
 * Builds a paused, scrolling list of stage cells from the upgrade manager's stage levels and pops
 * the dialog in with a scale tween. Show fills the content, freezes game time, and runs the tween
 * on unscaled time so it still plays while time is frozen. Close restores normal time before the
 * base dialog closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageShowcaseDialog : Dialog
{
    [Header("Segment")]
    [SerializeField]
    private Image stageButtonImage;
    [SerializeField]
    private Image stickmanButtonImage;
    [SerializeField]
    private Sprite segmentChosen;
    [SerializeField]
    private Sprite segmentGray;

    [Header("Stage Scroll View")]
    [SerializeField]
    private Transform dialogContainer;
    [SerializeField]
    private Transform contenTransform;
    [SerializeField]
    private StageShowcaseCell stageCellPrefab;
    [SerializeField]
    private GameObject seperatorPrefab;
    [SerializeField]
    private Sprite[] stageSprites;

    public override void Show()
    {
        base.Show();
        InitStageContent();
        Time.timeScale = 0f;

        // Vector3.forward is (0,0,1), so X and Y start at zero and the container grows from
        // nothing to full size.
        dialogContainer.localScale = Vector3.forward;
        var sequence = DOTween.Sequence();
        sequence.Append(dialogContainer.DOScale(Vector3.one, 0.5f)
            .SetEase(Ease.OutBack));
        sequence.SetUpdate(true);
    }

    private void InitStageContent()
    {
        StickStageLevel[] levels = StickUpgradeManager.Instance.GetStageLevels();
        bool isFirstStage = true;
        // stageSprites is read with the same index as levels, so it must hold at least as many
        // sprites as there are levels.
        for (int i = 0; i < levels.Length; i++)
        {
            StickStageLevel it = levels[i];

            // Separators go only between cells: three levels yield cell, separator, cell,
            // separator, cell.
            if (!isFirstStage)
            {
                Instantiate(seperatorPrefab, contenTransform);
            }

            StageShowcaseCell cell = Instantiate(stageCellPrefab, contenTransform);
            cell.SetStageInfo(it,stageSprites[i]);
            isFirstStage = false;
        }
    }

    public override void Close()
    {
        Time.timeScale = 1f;
        base.Close();
    }
}
