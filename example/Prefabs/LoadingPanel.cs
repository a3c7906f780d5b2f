using UnityEngine;

static class LoadingPanelPrefab
{
    // the loading panel's prefab is named LoadingPanel, its class LoadingDialog
    [Prefab("Dialogs/LoadingPanel")]
    static GameObject LoadingPanel() => Host.Spawn<LoadingDialog>("LoadingPanel").gameObject;
}
