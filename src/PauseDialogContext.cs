/*
 * Carries a challenge-mode flag, fixed at construction, to the pause dialog.
 */
using UnityEngine;

public class PauseDialogContext : DialogContext
{
    public PauseDialogContext(bool isChallenge, string from = null) : base(from)
    {
        this.IsChallenge = isChallenge;
    }

    public bool IsChallenge { get; protected set; }
}
