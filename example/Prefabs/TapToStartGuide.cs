using UnityEngine;
using UnityEngine.UI;

static class TapToStartGuidePrefab
{
    // the "tap to start" guide covers the screen with an image, so a tap anywhere reaches it
    [Prefab("TapToStartGuide")]
    static GameObject TapToStartGuide()
    {
        var guide = Host.Spawn<TapToStartGuide>("TapToStartGuide");
        var image = guide.gameObject.AddComponent<Image>();
        image.rectTransform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2);
        image.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
        return guide.gameObject;
    }
}
