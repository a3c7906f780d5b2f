/// <summary>
/// Holds data for a chapter-clear dialog: the constructor stores the chapter, the next-chapter flag
/// and three star counts, and always passes null as the base origin. Only subclasses can change
/// IsToNextChapter afterwards.
/// </summary>
public class ChapterClearDialogContext : DialogContext
{
    public ChapterClearDialogContext(ChapterInfo chapterInfo, bool isToNextChapter, int starCount, int extraStarCount, int totalStarCount):base(null)
    {
        ChapterInfo = chapterInfo;
        IsToNextChapter = isToNextChapter;
        StarCount = starCount;
        ExtraStarCount = extraStarCount;
        TotalStarCount = totalStarCount;
    }


    public ChapterInfo ChapterInfo { get; private set; }

    public bool IsToNextChapter { get; protected set; }

    public int StarCount
    {
        get; private set;
    }

    public int ExtraStarCount
    {
        get;private set;
    }

    public int TotalStarCount
    {
        get;private set;
    }

}
