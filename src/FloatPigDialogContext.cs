/// <summary>
/// Context for the float pig dialog; the flag forces reward type 0 instead of a random pick.
/// </summary>
public class FloatPigDialogContext : DialogContext
{
    public bool IsDisableRandomBoost;
    public FloatPigDialogContext(bool isDisableRandomBoost,string from = null):base(from)
    {
        IsDisableRandomBoost = isDisableRandomBoost;
    }
}
