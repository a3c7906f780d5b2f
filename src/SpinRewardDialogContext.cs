/*
 * Carries the settings for a spin reward dialog; the setters are protected, so values can only be
 * set through the constructors. Each constructor sets a different subset of properties, and the
 * rest keep their defaults (0, null or false). The optional from value goes to the base context.
 */
using UnityEngine;

public class SpinRewardDialogContext : DialogContext
{
    public SpinRewardDialogContext(int viewId, string tag, bool isGuideSpin, bool disableSpinToBall, bool popupWithAnimation, string from = null)
		: base(from)
    {
        this.ViewId = viewId;
        this.LogTag = tag;
        this.IsGuideSpin = isGuideSpin;
        this.DisableSpinToBall = disableSpinToBall;
        this.PopupWithAnimation = popupWithAnimation;
    }

    /// <summary>
    /// Only DisableSpinAgain is set here. IsGuideSpin, PopupWithAnimation and the other properties
    /// stay false, 0 or null.
    /// </summary>
    public SpinRewardDialogContext(bool disableSpinAgain, string from = null)
		: base(from)
	{
		this.DisableSpinAgain = disableSpinAgain;
	}

    public SpinRewardDialogContext(bool disableSpinAgain, bool isGuideSpin, string from = null)
        : base(from)
	{
		this.DisableSpinAgain = disableSpinAgain;
		this.IsGuideSpin = isGuideSpin;
    }

	public int ViewId { get; protected set; }
	public string LogTag { get; protected set; }
	public bool IsGuideSpin {get; protected set; }
	public bool DisableSpinToBall { get; protected set; }
	public bool DisableSpinAgain { get; protected set; }
    public bool PopupWithAnimation { get; protected set; }
}
