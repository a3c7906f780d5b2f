using UnityEngine;

static class BackgroundPrefab
{
    // the Sky and Candy themes' background, a sprite SceneSkinBgObserver sizes
    [Prefab("Prefabs/Background")]
    static GameObject Background() => Host.Spawn<SpriteRenderer>("Background").gameObject;
}
