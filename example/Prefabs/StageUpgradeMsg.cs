using UnityEngine;

static class StageUpgradeMsgPrefab
{
    // the new-stage banner with a picture for each of the five stages
    [Prefab("Prefabs/StageUpgradeMsg")]
    static GameObject StageUpgradeMsg()
    {
        var msg = Host.Spawn<StageUpgradeMsg>("StageUpgradeMsg");
        HomeNewScene.StagePictures(msg, "stageImages");
        return msg.gameObject;
    }
}
