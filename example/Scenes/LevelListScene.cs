using UnityEngine;
using UnityEngine.UI;

// Scene LevelList: the page's slid-in parts under Canvas, the controller with its scroll view, grid, progress bars and cell prefabs.
static class LevelListScene
{
    [Scene("LevelList")]
    static void LevelList()
    {
        var canvas = Host.Spawn<Canvas>("Canvas");
        Host.Spawn<Image>("Bg", canvas.transform);
        Host.Spawn<Image>("HeadArea", canvas.transform);
        var scroll = Host.Spawn<ScrollRect>("Scroll View", canvas.transform);
        // the fake scrolling counts the rows that fit the viewport: a screen of 1080x1920 shows about two rows of two
        scroll.viewport.sizeDelta = new Vector2(1080, 1500);
        var list = Host.Spawn<LevelListController>("LevelListController", canvas.transform);
        list.gridLayoutGroup.cellSize = new Vector2(480, 480);
        list.gridLayoutGroup.spacing = new Vector2(40, 40);
        list.scrollRect = Put(list.scrollRect, scroll);
        list.scrollContent = Put(list.scrollContent, scroll.content);
        list.containerPrefab = Put(list.containerPrefab, Resources.Load<LevelElementContainer>("LevelElementContainer"));
        list.levelElementPrefab = Put(list.levelElementPrefab, Resources.Load<LevelElement>("LevelElement"));
        list.comingSoonPrefab = Put(list.comingSoonPrefab, Resources.Load<GameObject>("ComingSoon"));
        list.starProgress = Put(list.starProgress, Bar("starProgress", list.progressGroup.transform));
        list.levelProgress = Put(list.levelProgress, Bar("levelProgress", list.progressGroup.transform));
    }

    // a progress bar: the Image the controller holds, with the StarProgressSetter it looks up on it
    static Image Bar(string name, Transform parent) => Host.Spawn<StarProgressSetter>(name, parent).gameObject.AddComponent<Image>();

    // drops the blank object the host made for a public reference, returning the one to hold instead
    internal static T Put<T>(T blank, T value) where T : Object
    {
        Object.DestroyImmediate(blank as GameObject ?? ((Component)(Object)blank).gameObject);
        return value;
    }
}
