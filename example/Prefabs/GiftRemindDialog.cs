using UnityEngine;

static class GiftRemindDialogPrefab
{
    // the effect ball of a gift shows in the dialog's BallEffectContainer
    [Prefab("Dialogs/GiftRemindDialog")]
    static GameObject GiftRemindDialog()
    {
        var dialog = Host.Spawn<GiftRemindDialog>("GiftRemindDialog");
        dialog.ballEffectContainer.AddComponent<BallEffectContainer>();
        return dialog.gameObject;
    }
}
