using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Scene ChallengeList: the page's slid-in parts under Canvas, its controller with the list content and the cell prefab.
static class ChallengeListScene
{
    [Scene("ChallengeList")]
    static void ChallengeList()
    {
        var canvas = Host.Spawn<Canvas>("Canvas");
        Host.Spawn<Image>("Bg", canvas.transform);
        Host.Spawn<Image>("HeadArea", canvas.transform);
        var content = new GameObject("Content");
        content.transform.SetParent(Host.Spawn<Image>("Scroll View", canvas.transform).transform, false);
        var list = Host.Spawn<ChallengeListController>("ChallengeListController", canvas.transform);
        Replace(list, "scrollContent", content.transform);
        Replace(list, "cellPrefab", Resources.Load<ChallengeCell>("ChallengeCell"));
        Replace(list, "comingSoonPrefab", Resources.Load<GameObject>("ComingSoon"));
    }

    // points a private serialized reference at another object, dropping the blank one the host made for it
    internal static void Replace(Component owner, string field, Object value)
    {
        var f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        f.SetValue(owner, LevelListScene.Put((Object)f.GetValue(owner), value));
    }
}
