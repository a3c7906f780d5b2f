using UnityEngine;

static class WelcomeBackStageDialogPrefab
{
    // the claimed fans fly up and fade out through their CanvasGroup
    [Prefab("Dialogs/WelcomeBackStageDialog")]
    static GameObject WelcomeBackStageDialog()
    {
        var dialog = Host.Spawn<WelcomeBackStageDialog>("WelcomeBackStageDialog");
        dialog.transform.Find("hearts").gameObject.AddComponent<CanvasGroup>();
        return dialog.gameObject;
    }
}
