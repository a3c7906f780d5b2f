/*
 * Highlights the play button with a light mask and a coin particle effect only when neither a
 * stick upgrade nor an item upgrade is available, and hides them otherwise. The check runs at
 * Start and again 0.2 seconds after each coin count change. A looping scale bounce can also be
 * built and stopped.
 */
using UnityEngine;
using DG.Tweening;

public class PlayButton : MonoBehaviour {
    [SerializeField]
    public GameObject coinEffectPrefab;

    [SerializeField]
    public GameObject maskLight;

    private ParticleSystem coinEffect;

    Sequence bouncingAnim;

	// Use this for initialization
	void Start () {
        Setup();

        Reg.OnCoinCountChanged.AddListener(OnCoinCountChanged);
    }

    void OnDestroy () {
        Reg.OnCoinCountChanged.RemoveListener(OnCoinCountChanged);
    }

    void OnCoinCountChanged()
    {
        // Waits 0.2 seconds before counting upgrades again.
        Timer.Schedule(0.2f, () =>
        {
            Setup();
        }, this);
    }

    void Setup()
    {
        // 如果有角色可以升級、還可以使用特殊道具、各自有升級按鈕
        // 給使用者一種目前還有升級空間，不需要切換到下一關的感覺
        int upgradeCount = StickUpgradeManager.Instance.GetStickUpgradeCount();
        // Any stick upgrade hides the highlight without checking items.
        if (upgradeCount > 0)
        {
            HideAnim();
            return;
        }

        upgradeCount = StickUpgradeManager.Instance.GetItemUpgradeCount();
        if (upgradeCount > 0)
        {
            HideAnim();
            return;
        }

        ShowAnim();
    }

    void ShowAnim()
    {
        maskLight.SetActive(true);
        // The effect is instantiated once, as a child of the button, and reused on later calls.
        if (coinEffectPrefab != null &&
            coinEffect == null)
        {
            coinEffect = GameObject.Instantiate(coinEffectPrefab, transform).GetComponent<ParticleSystem>();
        }
        if (coinEffect != null)
        {
            coinEffect.Play();
        }
    }

    void HideAnim()
    {
        maskLight.SetActive(false);
        if (coinEffect != null)
        {
            coinEffect.Stop();
        }
    }

    void PlayBouncingAnim()
    {
        if (bouncingAnim == null)
        {
            // Built once and reused: the button grows to 1.15 in 0.12 s, bounces back to 1 in 0.35
            // s and rests for 1.9 s, repeating forever in a 2.37 s cycle.
            bouncingAnim = DOTween.Sequence();
            bouncingAnim.Append(transform.DOScale(1.15f, 0.12f).SetEase(Ease.Linear));
            bouncingAnim.Append(transform.DOScale(1, 0.35f).SetEase(Ease.OutBounce));
            bouncingAnim.AppendInterval(1.9f);
            bouncingAnim.SetLoops(-1);
        }
        bouncingAnim.Play();
    }

    void StopBouncingAnim()
    {
        if (bouncingAnim != null)
        {
            bouncingAnim.Kill();
        }
    }
}
