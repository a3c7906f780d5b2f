/*
 * Tells the player how many stars a chapter lacks and offers either a plain OK button or a
 * coin-paid unlock, depending on the context. Show fills the texts, works out the coin price and
 * pops the dialog in. The static isClosed flag is cleared there and set again by Close. A coin
 * purchase deducts the price, jumps to the first level after the chapter, records the new chapter
 * as the highest unlocked and saves. Without enough coins, the shop opens instead.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnlockChapterDialogContext : DialogContext
{
    public UnlockChapterDialogContext(ChapterInfo chapterInfo, int missingStarCount, bool isEnabelCostCoin) : base(null)
    {
        this.ChapterInfo = chapterInfo;
        this.MissingStarCount = missingStarCount;
        this.IsEnabelCostCoin = isEnabelCostCoin;
    }

    public ChapterInfo ChapterInfo { get; private set; }
    public int MissingStarCount { get; private set; }
    public bool IsEnabelCostCoin { get; private set; }

}

public class UnlockChapterDialog : Dialog<UnlockChapterDialogContext>
{
    [SerializeField]
    private Transform dialogContainer;
    [SerializeField]
    private Button okButton;
    [SerializeField]
    private Button coinButton;
    [SerializeField]
    private Text missingStarText;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text messageText;

    private Sequence tweener;
    private int costCoin;
    public static bool isClosed;
    private bool resumeGameOnDestroy = true;

    public override void Show()
    {
        base.Show();
        dialogContainer.localScale = Vector3.forward;
        missingStarText.text = dialogContext.MissingStarCount.ToString();
        messageText.text = string.Format("Get more stars from the chapter{0}", dialogContext.ChapterInfo.id - 1);
        this.okButton.gameObject.SetActive(!dialogContext.IsEnabelCostCoin);
        this.coinButton.gameObject.SetActive(dialogContext.IsEnabelCostCoin);

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f)
            .SetEase(Ease.OutBack));
        tweener.SetUpdate(true);
        int missingCount = dialogContext.ChapterInfo.UnlockNextChapterStarNum - dialogContext.ChapterInfo.Star;
        // 400 coins per missing star, capped at 1500: 2 stars cost 800, while 4 stars would be
        // 1600 and are capped to 1500.
        costCoin = Math.Min(1500, missingCount * 400);
        coinText.text = costCoin.ToString();
        isClosed = false;
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public void OnOKButtonClick()
    {
        Close();
    }

    public void OnCoinButtonClick()
    {
        if (GameRecord.CoinsVolume >= costCoin)
        {
            GameRecord.CostCoins(costCoin);
            int levelIndex = this.dialogContext.ChapterInfo.GetLastLevel() + 1;
            SceneNavigator.GotoLevel(levelIndex, true);
            // The chapter is looked up by the new level index, so the unlock record points at the
            // chapter containing that level; if none is found, the record stays unchanged.
            ChapterInfo currChapter = GameRecord.GetChapterByLevel(levelIndex);
            if (currChapter != null)
            {
                GameRecord.StarInfo.maxUnlockedChapter = currChapter.id;
            }
            GameRecord.Save();
            Close();
        }
        else
        {
            ShopDialog.ShowDialog(true);
        }
    }

    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        isClosed = true;
        resumeGameOnDestroy = false;
        base.Close();        
    }
}
