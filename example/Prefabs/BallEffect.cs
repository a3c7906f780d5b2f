using UnityEngine;

static class BallEffectPrefab
{
    // an effect ball's particles: the fire with its Glow, Sparks and Trail children, as BallEffectContainer reads them
    [Prefab("Prefabs/BallEffect_Fire")]
    static GameObject Fire() => Effect("BallEffect_Fire");

    [Prefab("Prefabs/BallEffect_Ice")]
    static GameObject Ice() => Effect("BallEffect_Ice");

    static GameObject Effect(string name)
    {
        var fire = Host.Spawn<ParticleSystemRenderer>(name);
        fire.gameObject.AddComponent<ParticleSystem>();
        foreach (var part in new[] { "Glow", "Sparks" })
            Host.Spawn<ParticleSystemRenderer>(part, fire.transform).gameObject.AddComponent<ParticleSystem>();
        Host.Spawn<TrailRenderer>("Trail", fire.transform);
        return fire.gameObject;
    }
}
