/*
 * Builds the chapter list page with one cell per chapter, then slides the page in from the side
 * that matches the navigation direction. A click on an unlocked chapter opens its level list at
 * the chapter's first level.
 */
using UnityEngine;

public class ChapterListController : BasePageController {
    public Transform scrollContent;
    public ChapterElement chapterElementPrefab;

    void Start() {
        // one cell per chapter, in play order
        for (int level = 1; level <= GameRecord.MaxLevelCount; ) {
            ChapterInfo chapterInfo = GameRecord.GetChapterByLevel(level);
            ChapterElement element = Instantiate(chapterElementPrefab, scrollContent);
            element.SetChapterListInfo(chapterInfo);
            element.RegisterClickListener(OnChapterClicked);
            // Jumps past the chapter just added, so the loop relies on every level up to
            // MaxLevelCount belonging to some chapter.
            level = chapterInfo.GetLastLevel() + 1;
        }

        SlideIn();
    }

    void SlideIn() {
        // Forward navigation uses a negative screen width, and backward navigation a positive one.
        int distance = SceneNavigator.mIsForward ? -Screen.width : Screen.width;
        // When this returns false, nothing on the page is moved.
        if (!MoveAwayTransitionImage(distance)) {
            return;
        }
        MoveIn("/Canvas/Bg", distance);
        MoveIn("/Canvas/HeadArea", distance);
        MoveIn("/Canvas/Scroll View", distance);
    }

    void OnChapterClicked(ChapterInfo chapterInfo) {
        if (!chapterInfo.IsLocked) {
            SceneNavigator.GotoLevelList(true, chapterInfo.startLevel);
        }
    }

    public void OnBackClicked() {
        SceneNavigator.GoBack();
    }
}
