/*
 * Builds the challenge selection page when the scene starts: one cell per configured challenge
 * followed by a trailing placeholder, then slides the page in and clears the new-challenge marker.
 * If the platform reports the launch came from a challenge notification, it may show a coin reward
 * dialog once and sets a static flag so later visits skip that check. Clicking a cell resets the
 * score before starting that challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeListController : BasePageController
{
    [SerializeField]
    Transform scrollContent;
    [SerializeField]
    ChallengeCell cellPrefab;
    [SerializeField]
    GameObject comingSoonPrefab;

    // Use this for initialization
    void Start()
    {
        var challenges = ChallengeInfos.Instance.Challenges;
        if (!CollectionHelper.IsNullOrEmpty(challenges))
        {
            foreach (var challenge in challenges)
            {
                AddChallengeCell(challenge);
            }
        }

        // Added after the loop so the placeholder always sits last in the scroll list, even when
        // there are no challenges.
        Instantiate(comingSoonPrefab, scrollContent);

        SlideIn();

        if (CPlayerPrefs.IsChallengeNewChange())
        {
            CPlayerPrefs.SetChallengeNewChangeRead();
        }

        // Reg.isFromChallengeNotify is set to true only here, so this block runs at most once
        // while it stays set.
        if (!Reg.isFromChallengeNotify && PlatformUtils.IsFromChallengeNotify())
        {
            if (UserStrategy.IsSuperiorBundleCoinEnabel())
            {
                DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
                CPlayerPrefs.RecordRewardCoinGotTime();
            }

            Reg.isFromChallengeNotify = true;
        }
    }

    void AddChallengeCell(ChallengeConfig challenge)
    {
        var cell = Instantiate(cellPrefab, scrollContent);

        // Challenge id 5 shows its stored best score, read under the key "challenge_max_score_5",
        // and its cell is never marked finished.
        if (challenge.id == 5)
        {
            var challengeMaxScore = CPlayerPrefs.GetInt("challenge_max_score_" + challenge.id, 0);
            var maxScoreText = LocalizedText.Format("max_score_0", challengeMaxScore);
            cell.SetProgress(maxScoreText, false);

        }
        else
        {
            int curPlayingChapater = ChallengeInfos.Instance.GetPlayingChapter(challenge.id);
            // For example, playing chapter 3 of 10 gives the "challenge" text plus " 3/10".
            var progress = LocalizedText.Text("challenge") + " " + curPlayingChapater + "/" + challenge.GetChapterCount();
            cell.SetProgress(progress, ChallengeInfos.Instance.IsEverChallengeFinished(challenge.id));
        }

        cell.SetName(challenge.DisplayName, challenge.nameKey);
        cell.GetComponent<Button>().onClick.AddListener(() => OnChallengeClicked(challenge.id));
    }

    void SlideIn()
    {
        // Panels start one screen width to the left when navigating forward and to the right
        // otherwise.
        var fromTrans = SceneNavigator.mIsForward ? -Screen.width : Screen.width;
        var fromHead = SceneNavigator.mIsForward ? -Screen.width : Screen.width;
        // When this returns false, no panel is moved in.
        if (!MoveAwayTransitionImage(fromTrans))
        {
            return;
        }
        MoveIn("/Canvas/Bg", fromTrans);
        MoveIn("/Canvas/HeadArea", fromHead);
        MoveIn("/Canvas/Scroll View", fromTrans);
    }

    public void OnChallengeClicked(int challengeId)
    {
        GameRecord.ResetScore();
        SceneNavigator.StartChallenge(challengeId, true);
        PlatformUtils.RecordLastPlayChalllengeTime();
        PlatformUtils.ReportEvent("challenge_click", challengeId.ToString(), string.Empty);
    }

    public void OnBackClicked()
    {
        SceneNavigator.GoHome();
    }
}
