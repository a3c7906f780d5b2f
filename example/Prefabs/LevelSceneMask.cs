using UnityEngine;

static class LevelSceneMaskPrefab
{
    // the level's intro spotlight: a StarMask that grows over the target, then a MaskForeground sprite that fades
    [Prefab("Prefabs/LevelSceneMask")]
    static GameObject LevelSceneMask()
    {
        var mask = Host.Spawn<LevelSceneMaskAnim>("LevelSceneMask");
        Host.Spawn<SpriteRenderer>("StarMask", mask.transform);
        Host.Spawn<SpriteRenderer>("MaskForeground", mask.transform);
        return mask.gameObject;
    }
}
