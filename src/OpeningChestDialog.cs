/*
 * Declares a context holding only the base from value, and a dialog that does nothing beyond
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpeningChestDialogContext : DialogContext
{
    public OpeningChestDialogContext(string from = null) : base(from)
    { }


}

public class OpeningChestDialog : Dialog<OpeningChestDialogContext>
{
    public override void Show()
    {
        base.Show();
    }
}
