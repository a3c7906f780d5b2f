using System.Reflection;
using UnityEngine;

// HomeNew's stickman stage: the stage with its item and stickman upgrade buttons, the boost and play buttons,
// the tap layer and the camera it maps taps with.
static partial class HomeNewScene
{
    static partial void AddStage()
    {
        Host.Spawn<Camera>("Main Camera").tag = "MainCamera";
        var stage = Host.Spawn<StageController>("StageController");
        UpgradeButton("itemUpgradeButton", stage);
        UpgradeButton("stickmanUpgradeButton", stage);
        Badge(Host.Spawn<BoosterButton>("BoosterButton"));
        var play = Host.Spawn<PlayButton>("PlayButton");
        play.coinEffectPrefab = LevelListScene.Put(play.coinEffectPrefab, Resources.Load<ParticleSystem>("ParticleSystem").gameObject);
        var taps = Host.Spawn<TouchScreenEffects>("TouchScreenEffects");
        taps.effectPrefab = LevelListScene.Put(taps.effectPrefab, Resources.Load<GameObject>("TouchEffect"));
        Host.Spawn<AdjustHearCountPerTouch>("heartsPerTap");
    }

    // an upgrade button the stage holds by the button's name; the "+x/s" text that floats up on a purchase is a prefab of its own
    static void UpgradeButton(string name, StageController stage)
    {
        var button = Host.Spawn<StageUpgradeButton>(name);
        button.stageController = LevelListScene.Put(button.stageController, stage);
        ChallengeListScene.Replace(button, "infoPrefab", Resources.Load<FadeUpAway>("FadeUpAway"));
        Badge(button);
        ChallengeListScene.Replace(stage, name, button);
    }

    // the count sits on its badge, shown and hidden with it
    static void Badge(Component button) => button.transform.Find("upgradeText").SetParent(button.transform.Find("upgradeMark"), false);

    // a picture for each of the five stages, in a stage prefab's private sprite list
    internal static void StagePictures(Component owner, string field) => owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
        .SetValue(owner, new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() });
}
