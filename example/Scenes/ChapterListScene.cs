using UnityEngine;
using UnityEngine.UI;

// Scene ChapterList: the page's slid-in parts under Canvas, its controller with the list content and the chapter cell prefab.
static class ChapterListScene
{
    [Scene("ChapterList")]
    static void ChapterList()
    {
        var canvas = Host.Spawn<Canvas>("Canvas");
        Host.Spawn<Image>("Bg", canvas.transform);
        Host.Spawn<Image>("HeadArea", canvas.transform);
        var content = new GameObject("Content");
        content.transform.SetParent(Host.Spawn<Image>("Scroll View", canvas.transform).transform, false);
        var list = Host.Spawn<ChapterListController>("ChapterListController", canvas.transform);
        list.scrollContent = LevelListScene.Put(list.scrollContent, content.transform);
        list.chapterElementPrefab = LevelListScene.Put(list.chapterElementPrefab, Resources.Load<ChapterElement>("ChapterElement"));
    }
}
