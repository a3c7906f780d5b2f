/*
 * Exercises two ad paths on a booted game: a rewarded video started from the free-coins gift
 * dialog, which must pay 200 coins, count one view and leave the ad loaded again, and an
 * interstitial that reports itself unloaded while billing counts as paid.
 */
using System;
using Xunit;

public class AdsTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the class after each test, so a paid flag left set by a failed assertion does
    /// not carry into later tests.
    /// </summary>
    public void Dispose() => PlatformUtils.TestBillingPaid = false;

    [Fact]
    public void J47_RewardedVideoFromStartReachesItsDialogPrize()
    {
        TestGame.Boot();
        Assert.True(AppHintRewardAd.FreeCoins.IsLoadedWhenShow());
        int coins = GameRecord.CoinsVolume, views = CPlayerPrefs.GetRewardedAdViewCount();
        DialogUtil.ShowDialog("FreeCoinsGiftDialog");
        Commands.Run("wait 1");
        Commands.Run("tap FreeCoinsGiftDialog.OnVideoClicked");
        Commands.Run("wait 3");
        Assert.Equal(coins + 200, GameRecord.CoinsVolume);
        Assert.Equal(views + 1, CPlayerPrefs.GetRewardedAdViewCount());
        Assert.True(AppHintRewardAd.FreeCoins.IsLoadedWhenShow());
    }

    [Fact]
    public void J47_InterstitialSkippedForPayingPlayer()
    {
        TestGame.Boot();
        AppInterstialAd.LoadAd(2);
        Commands.Run("wait 1");
        Assert.True(AppInterstialAd.isAdLoadedWhenShow(2));
        PlatformUtils.TestBillingPaid = true;
        // While the paid flag is set the ad reads as unloaded, and ShowAd does not use it up: it
        // reads as loaded again once the flag is cleared.
        Assert.False(AppInterstialAd.isAdLoaded(2));
        AppInterstialAd.ShowAd(2);
        PlatformUtils.TestBillingPaid = false;
        Assert.True(AppInterstialAd.isAdLoaded(2));
    }
}
