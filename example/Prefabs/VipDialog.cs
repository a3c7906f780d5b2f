using UnityEngine;

static class VipDialogPrefab
{
    // the VIP offer's prefab is named VipDialog, its class VIPDialog
    [Prefab("Dialogs/VipDialog")]
    static GameObject VipDialog() => Host.Spawn<VIPDialog>("VipDialog").gameObject;
}
