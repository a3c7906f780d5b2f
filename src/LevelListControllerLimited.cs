using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
////////////// Dependencies.
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Level list over all currently available levels, using small elements. It shares the pooled
/// fake-scrolling of the full list: one container per level, with elements only in visible rows.
/// </summary>
public class LevelListControllerLimited : BasePageController {
	public Text titleText;
    public Transform scrollContent;
    public LevelElementContainerSmall containerPrefab;
    public LevelElementSmall levelElementPrefab;

    public ScrollRect scrollRect;
    public GridLayoutGroup gridLayoutGroup;

    public Button comingSoonButton;
    public Text comingSoonText;
    private RectTransform nextChapterButtonRectTransform;
    
    public Text timeLeft;

    private int startLevel = 1;
    private int levelCnt = 10;

    private float lastOffset;

    private List<LevelCellInfo> levelInfos;

    // IMPORTANT! This is for fake scrolling.
    private List<LevelElementContainerSmall> cellContainers;
    private List<LevelElementSmall> cellReusePool;

    // We restore all the cell indices that current visible range
    // contains the min and max cell index. We need to recycle all
    // the cells between these two indices every scroll action.
    private int minCellIndex;
    /// <summary>
    /// Half-open range [minCellIndex, maxCellIndex) of containers that own an element. It must be
    /// reset to 0 whenever the containers are rebuilt.
    /// </summary>
    private int maxCellIndex;

    // Perviously, we need several per-row to calulate the row index.
    // However, it's redundant, what we really need are min/max row indices.
    private int minRowIndex;
    private int maxRowIndex;

	private bool isTutorial;
    private ChapterInfo chapterInfo;

    void OnDestroy() {
        scrollRect.onValueChanged.RemoveAllListeners();
    }

    void Start() {
        // The list always holds all available levels, even in chapter mode. startLevel and
        // levelCnt then only drive scrolling and next-chapter navigation.
        levelInfos = GameRecord.getAvailableLevelsInfos();
        if (SceneNavigator.mIsChallenge) {
            titleText.text = LocalizedText.Text ("challenges");
            titleText.gameObject.SetActive (true);
            levelCnt = levelInfos.Count;
            startLevel = 1;
        } else {
            chapterInfo = GameRecord.GetChapterByLevel (SceneNavigator.mTargetLevel);
            isTutorial = chapterInfo.IsTutorial;
            levelCnt = chapterInfo.LevelCount;
            startLevel = chapterInfo.startLevel;
            titleText.text = chapterInfo.Name;
        }

        cellContainers = new List<LevelElementContainerSmall> ();
        cellReusePool = new List<LevelElementSmall> ();
        nextChapterButtonRectTransform = comingSoonButton.GetComponent<RectTransform> ();

        // instantiate content container and height
        int count = levelInfos.Count;
        // One container per available level, so the grid has its full height. Elements are
        // attached only when a container becomes visible.
        for (int i = 0; i < count; ++i) {
            // Initialize containers.
            LevelElementContainerSmall container =
                Instantiate (containerPrefab, scrollContent);
            container.transform.SetParent (scrollContent);
            cellContainers.Add (container);
        }
        // The button is always shown. Its position follows the content bottom through
        // UpdateNextChapterButton, since nextChapterButtonRectTransform refers to it.
        comingSoonButton.gameObject.SetActive (true);

        if (chapterInfo != null) {
            if(isTutorial){
                // CalculateVisibleRowRange subtracts this padding, so it must be set before the
                // deferred range update below.
                gridLayoutGroup.padding.top = 200;
            }
        } else {
            gridLayoutGroup.padding.top = 120;
        }

        ScrollToLevel(SceneNavigator.mTargetLevel);

        // The layout changes, which make value changed callback not called.
        // So we need to manually update the cell items.
        Timer.Schedule(0.01f, () => {

                // Force value changed callback.
                CalculateVisibleRowRange(new Vector2(0, 1));
                AdjustCurrentCells();
            }, this);

        SlideIn();
        OnHandledFromNotification();
    }

    private void UpdateComingSoonButton() {
        RectTransform butTrans = comingSoonButton.GetComponent<Image> ().rectTransform;
        Vector2 sizeDelta = butTrans.sizeDelta;
        // Fixes the button height at 176 and recenters the label vertically at font size 72.
        sizeDelta.y = 176;
        butTrans.sizeDelta = sizeDelta;

        comingSoonText.fontSize = 72;
        Vector2 textAnchored = comingSoonText.rectTransform.anchoredPosition;
        textAnchored.y = 0;
        comingSoonText.rectTransform.anchoredPosition = textAnchored;
    }

    void OnHandledFromNotification() {
        // Each Reg flag makes its notification run only once. Only the first matching branch runs
        // per Start.
        if (!Reg.isFromHintNotify && PlatformUtils.IsFromHintVideoNotify()) {
            SceneNavigator.mIsChallenge = false;
            Reg.isFromHintNotify = true;
            int order = GameRecord.MaxPassedLevel + 1;
            string screenshotPath = Utils.ImageUtil.GetPassedScreenshotFilePath(Reg.isWin, order);
            string path = Utils.ImageUtil.GetVideoFilePath();
            PlatformUtils.ShowGameCenter(true, order, false, screenshotPath, path, 0);
            if (UserStrategy.IsSuperiorBundleCoinEnabel()) {
                DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog",new DailyRewardCoinsDialogContext(500, null));
                CPlayerPrefs.RecordRewardCoinGotTime();
            }

        } else if (!Reg.isFromVideoCommentNotify && PlatformUtils.IsFromVideoLikeNotify()) {
            SceneNavigator.mIsChallenge = false;
            Reg.isFromVideoCommentNotify = true;
            int order = GameRecord.GetOrderById(PlatformUtils.GetVideoLikeNotifyDisplayLevel());
            string screenshotPath = Utils.ImageUtil.GetPassedScreenshotFilePath(Reg.isWin, order);
            string path = Utils.ImageUtil.GetVideoFilePath();
            PlatformUtils.ShowGameCenter(true, order, false,screenshotPath ,path, 0);
            if (UserStrategy.IsSuperiorBundleCoinEnabel()) {
                DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
                CPlayerPrefs.RecordRewardCoinGotTime();
            }

        } else if (!Reg.isFromStickManNotify && PlatformUtils.IsFromStickManNotify()) {
            Reg.isFromStickManNotify = true;
            if (UserStrategy.IsSuperiorBundleCoinEnabel()) {
                DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
                CPlayerPrefs.RecordRewardCoinGotTime();
            }
        }
    }

     void SlideIn()
    {
		// Moving forward, the page starts one screen width to the right and slides left, while the
		// transition image slides out the same way and is then destroyed.
		int distance = SceneNavigator.mIsForward? -Screen.width: Screen.width;
        var Bg = GameObject.Find ("/Canvas/Bg");
        var HeadArea = GameObject.Find ("/Canvas/HeadArea");
		var ScrollView = GameObject.Find ("/Canvas/Scroll View");
        GameObject transitionObject = GameObject.Find("TransitionCanvas(Clone)");
		if(transitionObject == null)
			return;
        var transitionImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
		if(transitionImage == null)
			return;

        if(Bg != null)
		{
            Vector2 pos = Bg.transform.position;
            pos.x += -distance;
            Bg.transform.position = pos;
			Bg.transform.DOMoveX(pos.x + distance, TransitionHelper.PageTransitionDuration);
		}
        if(HeadArea != null)
		{
            Vector2 headPos = HeadArea.transform.position;
            headPos.x += -distance;
            HeadArea.transform.position = headPos;
			HeadArea.transform.DOMoveX(headPos.x + distance, TransitionHelper.PageTransitionDuration);
		}
		if (ScrollView != null) {
            Vector2 scrollPos = ScrollView.transform.position;
            scrollPos.x += -distance;
            ScrollView.transform.position = scrollPos;
            ScrollView.transform.DOMoveX(scrollPos.x + distance, TransitionHelper.PageTransitionDuration);
		}
        transitionImage.transform.DOMoveX(transitionImage.transform.position.x + distance, TransitionHelper.PageTransitionDuration).OnComplete( () =>
        {
            Destroy(transitionObject);
        });
    }

    // We use index for cell view, no need to use id now...
    void OnCellClicked(LevelCellInfo cellInfo) {
        if (!cellInfo.IsLocked) {
            // Note: here is to do the choice to pass param 'cellInfo.Id' or 'cellInfo.Level'
            SceneNavigator.GotoLevel(cellInfo.Level, true);
            //cellInfo.Level is order of 1 to max level, so is 'GameRecord.GetLevelId(cellInfo.Level)'

            Reg.isClickRetry = false; //stand for from LevelGallery comes into GameScene
        }
    }

    public void OnBackClicked() {
        SceneNavigator.GoBack();
    }

	public void OnInkButtonClicked(){
		ShopDialog.ShowDialog(true);
	}

    public void OnNextChapterClicked() {
        if (SceneNavigator.mIsChallenge) {
            return;
        }

		// Skipping marks the tutorial's last level as won, then opens the list at the level after
		// the tutorial.
		if(isTutorial){
            GameRecord.Win(GameRecord.TutorialLevelCount);
			SceneNavigator.GotoLevelList(true, GameRecord.TutorialLevelCount + 1);
		}else{
	        if (chapterInfo == null) {
	            chapterInfo = GameRecord.GetChapterByLevel(startLevel);
	        }

	        if (chapterInfo == null) return;

            if (chapterInfo.GetLastLevel() == GameRecord.MaxLevelCount) {
                SceneNavigator.GotoChapterList(true);
                return;
            }

	        if (chapterInfo.IsPassed) {
	            // startLevel + levelCnt is the first level of the next chapter.
	            SceneNavigator.GotoLevelList(true, startLevel + levelCnt);
	        } else {
	            PlatformUtils.showToastAndroid(LocalizedText.Text ("pass_all_levels"));
	        }
		}
    }

    public void OnValueChanged(Vector2 value) {
        CalculateVisibleRowRange(value);
        AdjustCurrentCells();
    }

    void AdjustCurrentCells() {
        // Rows map to cells by column count. maxCellIndex is exclusive and can pass the number of
        // levels. A negative lower bound is clamped below.
        int minCellIndex = minRowIndex * GetCellColumnCount();
        int maxCellIndex = maxRowIndex * GetCellColumnCount();

        // Note: we have constant height here. In some cases maybe we want to
        // make the head area scale dynamically, so the reduction will be weird.
        minCellIndex = Mathf.Max(minCellIndex, 0);

        // If cell index doesn't change, no further operation is needed. Silly
        // OK...
        if (minCellIndex == this.minCellIndex && maxCellIndex == this.maxCellIndex) {
            return;
        }

        // Before doing fake scroll, one thing I need to check here, is whether
        // current visible range covers all previously hidden cells. If some
        // cells has scrolled completely out of range, since we will no longer
        // handle those cells(for performance issue), we should recycle them in
        // that case.
        // NOTE: We should do this before trying to get new cells.
        for (int i = this.minCellIndex; i < minCellIndex && i < this.maxCellIndex; ++i) {
            RecycleCell(i);
        }

        for(int i = Mathf.Max(maxCellIndex, this.minCellIndex); i < this.maxCellIndex; ++i) {
            RecycleCell(i);
        }

        // Adjust cells.
        // For each cell slot, we check if it's able to place new cell within,
        // or maybe it could act as a "recyclable" slot.
        int count = cellContainers.Count;
        // The upper bound also stops at the container count, because the row-based maxCellIndex
        // can exceed the level count.
        for (int i = minCellIndex; i < count && i < maxCellIndex; ++i) {
            LevelElementContainerSmall container =
                cellContainers[i];

            // If cell somewhere is still outside previous visible range,
            // we need to "resurrect" them. (I use resurrect against recycle...
            // Any better synonyms here?)
            if (i < this.minCellIndex || i >= this.maxCellIndex) {
                LevelElementSmall cell = GetCellElement(i);
                container.Element = cell;
            }

            LevelCellInfo cellInfo = levelInfos[i];
            container.Element.SetLevelListInfo(cellInfo);
            container.Element.RegisterClickListener(OnCellClicked);
        }

        this.minCellIndex = minCellIndex;
        this.maxCellIndex = maxCellIndex;
    }

    void CalculateVisibleRowRange(Vector2 value) {
        // content is the panel that contains all cells/elements.
        // It's anchor 'Pivot' should be set to Top-Left, hence the content elements
        // are drapped vertically with the content's rect transform's Top boundary.
        //
        // We may use 'Mask' or 'RectMask2d' component on 'Viewport' Game Object to help
        // perform scrolling(scrollRect.content's transform 'anchoredPosition' should be set to unremovable,
        // hence I only use OnValueChanged event handler).
        //
        // With this being setup, the entire hierarchy behaves like looking outside from a window,
        // while the window itself is fully transparent.
        float viewportHeight = scrollRect.viewport.rect.height;
        float offset = scrollRect.content.anchoredPosition.y;
        float contentHeight = scrollRect.content.rect.height;

        UpdateNextChapterButton(viewportHeight, offset, contentHeight);

        // IMPORTANT!
        // When the value is 0, the scroll view's top boundary is equal to the new content's
        // boundary.
        // When the value is 1, the scroll view's top boundary is the previous content's top
        // boundary.
        // The index start from "1" since the scroll view obviously content at least one row.
        offset -= gridLayoutGroup.padding.top;

        // The padding is removed before dividing by the row pitch. maxRowIndex is exclusive and
        // padded by one row so a partly shown row is included.
        minRowIndex = (int)(offset / GetCellHeight());
        maxRowIndex = (int)((offset + viewportHeight) / GetCellHeight()) + 1;
    }

    private void UpdateNextChapterButton(float viewportHeight, float offset, float contentHeight) {
        if (SceneNavigator.mIsChallenge) return;

        if (nextChapterButtonRectTransform != null) {
            // The button follows the content's bottom edge. The second term is the scroll distance
            // still left below the viewport, so it reaches y = 100 only when scrolled fully down.
            float distance = 100 - (contentHeight - viewportHeight - offset);
            nextChapterButtonRectTransform.anchoredPosition =
                new Vector2(0, distance);
        }
    }

    private int GetCellColumnCount() {
        return gridLayoutGroup.constraintCount;
    }

    private float GetCellHeight() {
        return gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y;
    }

    private void ScrollToLevel(int level) {
        Vector2 postion = scrollRect.content.anchoredPosition;
        // Integer division by the column count gives the target row. For example, 3 columns, level
        // 8 and start 1 give 7 / 3 = row 2.
        postion.y = ((level-startLevel) / gridLayoutGroup.constraintCount) * GetCellHeight();
        scrollRect.content.anchoredPosition = postion;
    }

    private void UpdateDataOnTimeEnd() {
        // Destroys every child of the grid, containers and their elements included. Start then
        // builds new container and pool lists.
        foreach(Transform child in this.gridLayoutGroup.gameObject.transform) {
            GameObject.Destroy(child.gameObject);
        }
        minCellIndex = 0;
        // Resetting the range makes the next adjust treat every visible cell as new. Otherwise the
        // early return or the "already filled" check would skip the rebuilt containers.
        maxCellIndex = 0;
        Start();
    }

    private LevelElementSmall GetCellElement(int cellIndex) {
        LevelElementContainerSmall container = cellContainers[cellIndex];

        // A pooled element is reparented to the target container and reset to its origin.
        if (cellReusePool.Count > 0) {
            LevelElementSmall element = cellReusePool[cellReusePool.Count - 1];
            cellReusePool.RemoveAt(cellReusePool.Count - 1);
            element.transform.SetParent(container.transform);
            element.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            return element;
        }

        return Instantiate(
            levelElementPrefab, container.transform);
    }

    private void RecycleCell(int cellIndex) {
        // Indices past the last container come from the exclusive row-based upper bound and are
        // ignored.
        if (cellIndex >= cellContainers.Count) {
            return;
        }

        LevelElementContainerSmall container = cellContainers[cellIndex];
        // Only the reference is dropped. The element stays under the old container until reused.
        if (container.Element != null) {
            cellReusePool.Add(container.Element);
            container.Element = null;
        }
    }
}
