/// <summary>
/// Adds a typed context to Dialog; ShowWithContext stores the context before Show, so Show can read
/// it.
/// </summary>
public class Dialog<T> : Dialog where T : DialogContext
{

    protected T dialogContext;

    public void ShowWithContext(T context)
    {
        SetContext(context);
        Show();
    }

    protected void SetContext(T context)
    {
        dialogContext = context;
    }

}
