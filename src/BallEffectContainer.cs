/*
 * Builds a ball's visual effect under this object from a per-type prefab, adds a sprite body, and
 * sets sorting orders for the fire, glow, sparks and trail parts above a configurable base.
 * AddEffect must run before Update does anything, because Update checks the fire particle that
 * AddEffect caches. Optional settings rescale the parts or switch the particles to local
 * simulation. For a ball shown in a paused dialog, the trail is hidden and the particles are
 * stepped by unscaled time each frame, so they animate regardless of Time.timeScale.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class BallEffectContainer : MonoBehaviour {
    [SerializeField]
    protected int baseLayerOrder = 10;
    [SerializeField]
    protected float scale = 1;
    [SerializeField]
    protected bool isInPausedDialog;
    [SerializeField]
    protected bool isParticleLocal;

    private GameObject ballEffect;
    private ParticleSystem fireParticle;
    private ParticleSystem glowParticle;
    private ParticleSystem sparksParticle;
    private TrailRenderer trailRenderer;

    void Start () {
	}

    // Update is called once per frame
    void Update () {
        // The fire system is stepped with withChildren false, so its Glow and Sparks children,
        // stepped by their own calls, are not advanced twice; restart false continues the current
        // state.
        if (isInPausedDialog && fireParticle != null) {
            fireParticle.Simulate(Time.unscaledDeltaTime, false, false);
            glowParticle.Simulate(Time.unscaledDeltaTime, true, false);
            sparksParticle.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    public void AddEffect(BallType ballType) {
        ballEffect = BallManager.Instance.GetBallEffectPrefab(ballType, transform);
        // On a null prefab the method does nothing more, and the particle fields keep whatever
        // they held before.
        if (ballEffect != null) {            
            // In a paused dialog the effect is switched off and then turned back on about 0.01
            // seconds later through Timer.
            if (isInPausedDialog) {
                ballEffect.gameObject.SetActive(false);
                Timer.Schedule(0.01f, () => {
                    ballEffect.gameObject.SetActive(true);
                    return;
                }, this);
            }

            var spriteHolder = new GameObject();
            spriteHolder.name = "BallBody";
            spriteHolder.AddComponent<SpriteRenderer>();
            var spriteRend = spriteHolder.GetComponent<SpriteRenderer>();
            spriteRend.sprite = BallManager.Instance.GetBallSprite(ballType);
            spriteRend.sortingOrder = this.baseLayerOrder + 2;
            spriteHolder.transform.parent = ballEffect.transform;
            spriteHolder.transform.position = ballEffect.transform.position;
            spriteHolder.transform.localScale = new Vector3(100, 100, 100);

            ballEffect.GetComponent<ParticleSystemRenderer>().sortingOrder = this.baseLayerOrder + 2;
            fireParticle = ballEffect.GetComponent<ParticleSystem>();

            // Only direct children are checked, and only by exact name. The scale and local-space
            // steps below assume that Glow, Sparks and Trail were all found.
            foreach (Transform child in ballEffect.transform) {
                if (child.name.Equals("Glow")) {
                    child.gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = this.baseLayerOrder + 3;
                    glowParticle = child.GetComponent<ParticleSystem>();
                } else if (child.name.Equals("Sparks")) {
                    child.gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = this.baseLayerOrder + 4;
                    sparksParticle = child.GetComponent<ParticleSystem>();
                } else if (child.name.Equals("Trail")) {
                    trailRenderer = child.gameObject.GetComponent<TrailRenderer>();
                    trailRenderer.sortingOrder = this.baseLayerOrder + 1;
                }
            }
            // DOScale with duration 0 applies the scale at once. Because Glow, Sparks and Trail
            // sit under the effect, their scale multiplies with the parent's: with scale 0.5, a
            // child ends at 0.25 in world terms.
            if (!scale.Equals(1)) {
                
                ballEffect.transform.DOScale(scale, 0);
                glowParticle.transform.DOScale(scale, 0);
                sparksParticle.transform.DOScale(scale, 0);
                trailRenderer.transform.DOScale(scale, 0);
            }
            // Local simulation makes emitted particles follow the effect's transform. The trail is
            // switched off in this mode.
            if (isParticleLocal) {
                fireParticle.simulationSpace = ParticleSystemSimulationSpace.Local;
                glowParticle.simulationSpace = ParticleSystemSimulationSpace.Local;
                sparksParticle.simulationSpace = ParticleSystemSimulationSpace.Local;
                trailRenderer.gameObject.SetActive(false);
            }
            // The trail is also hidden in a paused dialog, where Update steps only the three
            // particle systems.
            if (isInPausedDialog) {
                trailRenderer.gameObject.SetActive(false);
            }
        }
    }
}
