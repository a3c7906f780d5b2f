using UnityEngine;

static class SpinRewardDialogPrefab
{
    // the spin dialogs clone their item cell, a prefab of its own
    [Prefab("Dialogs/SpinRewardDialog")]
    static GameObject SpinRewardDialog() => WithItemPrefab(Host.Spawn<SpinRewardDialog>("SpinRewardDialog"));

    [Prefab("Dialogs/SmallSpinRewardDialog")]
    static GameObject SmallSpinRewardDialog() => WithItemPrefab(Host.Spawn<SmallSpinRewardDialog>("SmallSpinRewardDialog"));

    static GameObject WithItemPrefab(Dialog dialog)
    {
        dialog.transform.Find("itemPrefab").SetParent(null);
        return dialog.gameObject;
    }
}
