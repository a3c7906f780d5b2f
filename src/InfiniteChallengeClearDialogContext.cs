/*
 * Carries a finished infinite challenge's id, the score just reached and the best score into a
 * dialog, all fixed at construction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class InfiniteChallengeClearDialogContext : DialogContext
{
	public InfiniteChallengeClearDialogContext(int challengeId, int score, int bestScore) : base(null)
	{
		ChallengeId = challengeId;
		Score = score;
		BestScore = bestScore;
	}

	public int ChallengeId { get; private set; }
	public int Score { get; private set; }
	public int BestScore { get; private set; }
}
