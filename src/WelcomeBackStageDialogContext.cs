/*
 * Dialog context carrying only a float hearts count; base receives null.
 */
using UnityEngine;


public class WelcomeBackStageDialogContext : DialogContext
{
    public float heartsCount;


    public WelcomeBackStageDialogContext(float heartsCount) : base(null)
    {
        this.heartsCount = heartsCount;
    }
}
