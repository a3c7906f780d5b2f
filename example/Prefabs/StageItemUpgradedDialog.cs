using UnityEngine;

static class StageItemUpgradedDialogPrefab
{
    // the new item's sprites are sorted by the dialog's own Canvas
    [Prefab("Dialogs/StageItemUpgradedDialog")]
    static GameObject StageItemUpgradedDialog()
    {
        var dialog = Host.Spawn<StageItemUpgradedDialog>("StageItemUpgradedDialog");
        dialog.gameObject.AddComponent<Canvas>();
        return dialog.gameObject;
    }
}
