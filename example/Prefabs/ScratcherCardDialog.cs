using UnityEngine;

static class ScratcherCardDialogPrefab
{
    // the scratch-card dialog: the lucky card above the dream card, each eraser over a 256 px card (its mask texture's size); the cash card is unused
    [Prefab("Dialogs/ScratcherCardDialog")]
    static GameObject ScratcherCardDialog()
    {
        var dialog = Host.Spawn<ScratcherDialog>("ScratcherCardDialog");
        foreach (var (card, y) in new[] { ("luckyCardItem", 1300), ("dreamCardItem", 700) })
        {
            var item = dialog.transform.Find(card);
            item.localPosition = new Vector3(540, y);
            ((RectTransform)item.Find("eraser/image")).sizeDelta = new Vector2(256, 256);
        }
        dialog.transform.Find("cashCardItem").gameObject.SetActive(false);
        return dialog.gameObject;
    }
}
