/// <summary>
/// Base context for dialogs, holding an optional origin string that defaults to null.
/// </summary>
public class DialogContext
{
    public DialogContext(string from=null)
    {
        From = from;
    }

    public string From { get; protected set; }
}
