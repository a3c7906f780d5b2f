using UnityEngine;

static class StageShowcaseDialogPrefab
{
    // a cell and a separator prefab per stage, and a picture for each of the five stages
    [Prefab("Dialogs/StageShowcaseDialog")]
    static GameObject StageShowcaseDialog()
    {
        var dialog = Host.Spawn<StageShowcaseDialog>("StageShowcaseDialog");
        dialog.transform.Find("stageCellPrefab").SetParent(null);
        dialog.transform.Find("seperatorPrefab").SetParent(null);
        HomeNewScene.StagePictures(dialog, "stageSprites");
        return dialog.gameObject;
    }
}
