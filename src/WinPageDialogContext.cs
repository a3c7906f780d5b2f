/// <summary>
/// Carries a finished level's results into the win page dialog: win state, ink used, previous best
/// and current stars, plus flags for video recording, interstitial ads and hiding the bundle entry,
/// a gift type and a floating video ad, with from passed to the base context. ShowGameCenter and
/// EndDuration are not set by the constructor and start at false and 0.
/// </summary>
public class WinPageDialogContext : DialogContext
{
    public WinPageDialogContext(bool isWin, int usedInkVolumn, int highStar, int starCount, bool isRecordVideo, bool isShowIntAd, bool isHideSuperBundleEntry, GiftType giftType, FloatVideoAd floatVideoAd, string from = null)
        : base(from)
    {
        IsWin = isWin;
        UsedInkVolumn = usedInkVolumn;
        HistoryHighStar = highStar;
        StarCount = starCount;
        IsRecordVideo = isRecordVideo;
        IsShowIntAd = isShowIntAd;
        IsHideSuperBundleEntry = isHideSuperBundleEntry;
        GiftType = giftType;
        this.floatVideoAd = floatVideoAd;
    }

    public bool IsWin { get; protected set; }

    public int UsedInkVolumn { get; protected set; }

    public int HistoryHighStar { get; private set; }
    public int StarCount { get; private set; }

    public bool ShowGameCenter { get; set; }
    public bool IsRecordVideo { get; set; }
    public bool IsShowIntAd { get; set; }
    public bool IsHideSuperBundleEntry { get; set; }
    public GiftType GiftType { get; set; }
    public FloatVideoAd floatVideoAd { get; set; }
    public float EndDuration { get; set; }

}
