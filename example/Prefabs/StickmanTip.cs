using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class StickmanTipPrefab
{
    // the tip types its text out (TextUpdateAnim) beside a stickman picked from its icons
    [Prefab("Dialogs/StickmanTip")]
    static GameObject StickmanTip()
    {
        var tip = Host.Spawn<StickmanTip>("StickmanTip");
        tip.transform.Find("tipText").gameObject.AddComponent<TextUpdateAnim>();
        typeof(StickmanTip).GetField("icons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tip, new[] { new Sprite { name = "stickman" } });
        return tip.gameObject;
    }
}
