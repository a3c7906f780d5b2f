/// <summary>
/// Dialog data naming a challenge and chapter; base context receives null instead of an owner
/// value.
/// </summary>
public class ChallengeChapterCompleteDialogContext : DialogContext
{
	public string ChallengeName { get; protected set; }
	public int Chapter { get; protected set; }

	public ChallengeChapterCompleteDialogContext(string challengeName, int chapter) : base (null)
	{
		ChallengeName = challengeName;
		Chapter = chapter;
	}
}
