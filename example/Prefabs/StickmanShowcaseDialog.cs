using UnityEngine;
using UnityEngine.UI;

static class StickmanShowcaseDialogPrefab
{
    // the outfit cell is a prefab whose button carries the background Image
    [Prefab("Dialogs/StickmanShowcaseDialog")]
    static GameObject StickmanShowcaseDialog()
    {
        var dialog = Host.Spawn<StickmanShowcaseDialog>("StickmanShowcaseDialog");
        var cell = dialog.transform.Find("stickmanCellPrefab");
        cell.SetParent(null);
        cell.Find("bgButton").gameObject.AddComponent<Image>();
        return dialog.gameObject;
    }
}
