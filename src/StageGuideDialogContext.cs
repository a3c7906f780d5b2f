/// <summary>
/// Carries a guide dialog's StageGuideType and StageController, and passes the optional from on to
/// DialogContext.
/// </summary>
public class StageGuideDialogContext : DialogContext
{
    public StageGuideDialogContext(StageGuideType type, StageController stageController, string from = null) : base(from)
    {
        Type = type;
        StageController = stageController;
    }

    public StageGuideType Type { get; protected set; }
    public StageController StageController { get; protected set; }
}
