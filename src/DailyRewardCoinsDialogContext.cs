/// <summary>
/// Carries the coin amount for a daily reward dialog, plus an optional origin.
/// </summary>
public class DailyRewardCoinsDialogContext : DialogContext
{


    public DailyRewardCoinsDialogContext(int coin,string from = null) :base(from)
    {

        Coin = coin;
    }
    public int Coin { get; protected set; }
}
