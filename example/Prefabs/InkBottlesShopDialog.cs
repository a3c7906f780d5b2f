/*
 * Builds the ink bottle shop dialog prefab, moving its shopItemPrefab and blankItemPrefab children
 * to the scene root so they are no longer part of the dialog.
 */
using UnityEngine;

static class InkBottlesShopDialogPrefab
{
    // the cells are prefabs of their own
    [Prefab("Dialogs/InkBottlesShopDialog")]
    static GameObject InkBottlesShopDialog()
    {
        var dialog = Host.Spawn<InkBottlesShopDialog>("InkBottlesShopDialog");
        dialog.transform.Find("shopItemPrefab").SetParent(null);
        dialog.transform.Find("blankItemPrefab").SetParent(null);
        return dialog.gameObject;
    }
}
