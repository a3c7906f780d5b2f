using UnityEngine;

static class StageSwipeGuidePrefab
{
    // the swipe hint plays its exit on its Animator
    [Prefab("Prefabs/StageSwipeGuide")]
    static GameObject StageSwipeGuide()
    {
        var guide = Host.Spawn<StageSwipeGuide>("StageSwipeGuide");
        guide.gameObject.AddComponent<Animator>();
        return guide.gameObject;
    }
}
