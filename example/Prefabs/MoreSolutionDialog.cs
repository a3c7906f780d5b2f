/*
 * Builds the two more-solution dialog prefabs through one shared Build step. That step gives the
 * panelArea child an Image and fills the StarArea's private star list with three new Images.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class MoreSolutionDialogPrefabs
{
    // both dialogs fade their panel's Image in and show the level's stars in a StarArea of three
    [Prefab("Dialogs/MoreSolutionDialog2")]
    static GameObject MoreSolutionDialog2() => Build(Host.Spawn<MoreSolutionDialog2>("MoreSolutionDialog2"));

    [Prefab("Dialogs/NewMoreSolutionDialog")]
    static GameObject NewMoreSolutionDialog() => Build(Host.Spawn<NewMoreSolutionDialog>("NewMoreSolutionDialog"));

    static GameObject Build(Dialog dialog)
    {
        dialog.transform.Find("panelArea").gameObject.AddComponent<Image>();
        var area = dialog.transform.Find("starArea").GetComponent<StarArea>();
        var stars = new Image[3];
        for (int i = 0; i < stars.Length; i++) stars[i] = Host.Spawn<Image>("Star" + (i + 1), area.transform);
        // The stars field is private, so reflection stores the array of Star1 to Star3, which are
        // spawned under starArea itself.
        typeof(StarArea).GetField("stars", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(area, stars);
        return dialog.gameObject;
    }
}
