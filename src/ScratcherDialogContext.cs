/*
 * Holds two flags for the scratcher dialog, set only by the constructor, and passes the optional
 * source string to the base context.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class ScratcherDialogContext : DialogContext
{
    public ScratcherDialogContext(bool disableSpinToBall, bool isFree, string from = null) : base(from)
    {
        this.DisableSpinToBall = disableSpinToBall;
        this.IsRewardFree = isFree;
    }


    public bool DisableSpinToBall { get; protected set; }
    public bool IsRewardFree { get; protected set; }
}
