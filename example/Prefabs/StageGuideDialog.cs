using UnityEngine;

static class StageGuideDialogPrefab
{
    // the guide's own upgrade buttons float their "+x/s" text from a prefab; their stage is the one Show hands them
    [Prefab("Dialogs/StageGuideDialog")]
    static GameObject StageGuideDialog()
    {
        var dialog = Host.Spawn<StageGuideDialog>("StageGuideDialog");
        foreach (var button in dialog.GetComponentsInChildren<StageUpgradeButton>(true))
        {
            button.transform.Find("infoPrefab").SetParent(null);
            button.stageController = LevelListScene.Put(button.stageController, null);
        }
        return dialog.gameObject;
    }
}
