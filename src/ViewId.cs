// the rewarded-video placements a spin dialog can be opened for (the AppHintRewardAd view ids)
public static class ViewId
{
    public const int SpinRewardSpecial = 7;
    public const int SpinRewardContinue = 19;
}
