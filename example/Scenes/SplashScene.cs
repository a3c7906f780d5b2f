using UnityEngine;
using UnityEngine.UI;

// Scene Splash: the controller that starts the game, and the loader of what outlives every scene.
static class SplashScene
{
    [Scene("Splash")]
    static void Splash()
    {
        Host.Spawn<SplashController>("SplashController");
        var loader = Host.Spawn<DontDestroyLoader>("DontDestroyLoader");
        loader.prefabs = new[] { Resources.Load<GameObject>("Persistent/TransitionHelper"), Resources.Load<GameObject>("Persistent/DataSyncMonitor"), Resources.Load<GameObject>("Persistent/AudioManager") };
    }

    // the page transition: a canvas whose RawImage fades or slides over the screen
    [Prefab("Persistent/TransitionHelper")]
    static GameObject TransitionHelper()
    {
        var helper = Host.Spawn<TransitionHelper>("TransitionHelper");
        var canvas = Host.Spawn<Canvas>("TransitionCanvas");
        Host.Spawn<RawImage>("RawImage", canvas.transform);
        helper.transitionPrefab = LevelListScene.Put(helper.transitionPrefab, canvas.gameObject);
        return helper.gameObject;
    }

    [Prefab("Persistent/DataSyncMonitor")]
    static GameObject DataSyncMonitor() => Host.Spawn<DataSyncMonitor>("DataSyncMonitor").gameObject;

    // the sounds: the manager's own AudioSource takes the volume, its child sources play
    [Prefab("Persistent/AudioManager")]
    static GameObject AudioManager()
    {
        var audio = Host.Spawn<AudioManager>("AudioManager");
        audio.gameObject.AddComponent<AudioSource>();
        return audio.gameObject;
    }
}
