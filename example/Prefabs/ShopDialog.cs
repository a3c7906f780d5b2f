using UnityEngine;

static class ShopDialogPrefab
{
    // the coin shop clones its ShopItem cell, a prefab of its own
    [Prefab("Dialogs/ShopDialog")]
    static GameObject ShopDialog()
    {
        var dialog = Host.Spawn<ShopDialog>("ShopDialog");
        dialog.transform.Find("shopItemPrefab").SetParent(null);
        return dialog.gameObject;
    }
}
