/*
 * Turns the particles of a child named CoinGain into flying coins. Fly schedules Init three
 * seconds later; Init snapshots the live particles and raises a flag. The next Update then runs
 * ShowAnim once, which spawns a coin object at each captured particle and starts a one-coin
 * AddCoinsAnimation from there. It then stops and hides the particle system.
 */
using UnityEngine;

public class CoinsGainAnim : MonoBehaviour {

    [SerializeField] public GameObject flyCoinPrefab;

    private ParticleSystem coinParticleSystem;

    private ParticleSystem.Particle[] coinParticles;

    private int totalCoins;

    bool isShowCoinAnim = false;

    private void Init() {
        var tran = transform.Find("CoinGain");
        if (tran != null) {
            coinParticleSystem = tran.gameObject.GetComponent<ParticleSystem>();

            // The array size caps the snapshot: with more than 100 live particles only 100 are
            // copied and turned into coins.
            coinParticles = new ParticleSystem.Particle[100];

            totalCoins = coinParticleSystem.GetParticles(coinParticles);
        }
    }
    private void Update() {
        if (isShowCoinAnim) {
            ShowAnim();
            isShowCoinAnim = false;
        }
    }

    public void Fly() {
        Timer.Schedule(3, () => { Init(); isShowCoinAnim = true; }, this);
    }

    void ShowAnim() {
        for (int i = 0; i < totalCoins; i++) {
            ParticleSystem.Particle particle = coinParticles[i];

            GameObject flyCoinClone = Instantiate(flyCoinPrefab, particle.position, Quaternion.identity);
            flyCoinClone.transform.parent = transform;

            AddCoinsAnimation.AddCoins(1, flyCoinClone.transform.position);
        }

        coinParticleSystem.Stop();

        coinParticleSystem.gameObject.SetActive(false);
    }
}
