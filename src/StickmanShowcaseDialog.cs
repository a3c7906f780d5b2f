/*
 * Lists stickman upgrade items as grid cells, marks which are locked, and can scroll to one target
 * item passed in the dialog context. Show builds the cells, pops the container in and freezes
 * time. It then scrolls to the target and, when PlatformUtils.IsWeeklySubscribeUnlocked returns
 * true, asks the manager to unlock the VIP stickman. Close restores time.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickmanShowcaseDialogContext : DialogContext
{
    public StickmanShowcaseDialogContext(StickUpgradeItem item, string from = null) : base(from)
    {
        TargetItem = item;
    }

    public StickUpgradeItem TargetItem { get; protected set; }
}

public class StickmanShowcaseDialog : Dialog<StickmanShowcaseDialogContext>
{
    [SerializeField]
    private Transform dialogContainer;

    [SerializeField]
    private Transform stickmanContenTransform;
    [SerializeField]
    private StickmanDressCell stickmanCellPrefab;

    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private GridLayoutGroup gridLayoutGroup;

    public override void Show()
    {
        base.Show();
        InitStickmanContent();
        dialogContainer.localScale = Vector3.forward;
        var sequence = DOTween.Sequence();
        sequence.Append(dialogContainer.DOScale(Vector3.one, 0.5f)
            .SetEase(Ease.OutBack));
        sequence.SetUpdate(true);

        Time.timeScale = 0f;

        if(dialogContext != null && dialogContext.TargetItem != null){
            ScrollToItem(GetItemIndex(dialogContext.TargetItem));
        }

        if(PlatformUtils.IsWeeklySubscribeUnlocked()){
            StickUpgradeManager.Instance.UnlockVIPStickman();
        }
    }

    /// <summary>
    /// Returns the item's position in the manager's full list, or 0 when the list is null or empty
    /// or the item is absent (IndexOf gives -1).
    /// </summary>
    private int GetItemIndex(StickUpgradeItem item){
        List<StickUpgradeItem> allItems = StickUpgradeManager.Instance.GetStickmanLevelItems();
        if(allItems == null || allItems.Count == 0){
            return 0;
        }

        int index = allItems.IndexOf(item);
        if(index > 0){
            return index;
        }

        return 0;
    }

    private void InitStickmanContent()
    {
        List<StickUpgradeItem> stickmenLevels = StickUpgradeManager.Instance.GetStickmanLevelItems();
        int maxUnlockLevel = StickUpgradeManager.Instance.GetCurrentStickmanUpgradeLevel();
        for (int i = 0; i < stickmenLevels.Count; i++)
        {
            StickUpgradeItem it = stickmenLevels[i];
            if (it.type != StickUpgradeType.Stickman)
            {
                continue;
            }

            StickmanDressCell cell = Instantiate(stickmanCellPrefab, stickmanContenTransform);
            // Items whose index is below the current upgrade level are open. For example, with
            // level 3, indices 0 to 2 are unlocked, and later ones stay locked unless an item with
            // a positive id is separately unlocked.
            bool isLockType = maxUnlockLevel <= i;
            if (isLockType && it.id > 0){
                isLockType = !StickUpgradeManager.Instance.IsStickmanUnlocked(it.id);
            }

            cell.SetStickInfo(it, isLockType);
        }
    }

    private void ScrollToItem(int scrollIndex){
        Vector2 contentPosition = scrollRect.content.anchoredPosition;
        // Integer division by 2 turns an index into a row of a two-column grid: index 5 is row 2,
        // so the content moves up by 2 × (cell height + vertical spacing).
        contentPosition.y = scrollIndex / 2 * GetCellHeight();
        scrollRect.content.anchoredPosition = contentPosition;
    }

    private float GetCellHeight(){
        return gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y;
    }

    public override void Close()
    {
        Time.timeScale = 1f;
        base.Close();
    }
}
