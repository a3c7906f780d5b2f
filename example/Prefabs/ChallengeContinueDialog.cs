/*
 * Builds the ChallengeContinueDialog prefab, adding an Image to its panelArea child, and returns
 * the dialog's GameObject as the root.
 */
using UnityEngine;
using UnityEngine.UI;

static class ChallengeContinueDialogPrefab
{
    // the dialog fades its panel's Image in
    [Prefab("Dialogs/ChallengeContinueDialog")]
    static GameObject ChallengeContinueDialog()
    {
        var dialog = Host.Spawn<ChallengeContinueDialog>("ChallengeContinueDialog");
        dialog.transform.Find("panelArea").gameObject.AddComponent<Image>();
        return dialog.gameObject;
    }
}
