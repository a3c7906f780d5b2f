/*
 * Shows a reward popup that scales in, then grants coins once when the player collects, closes or
 * presses Escape. Show picks one of two layouts from the context: a first reward uses the
 * multiple-reward container and particles and also unlocks the VIP stickman, otherwise the plain
 * coin container is used. All three input paths share the isClicked guard, call OnReward and then
 * schedule Close through Timer, and Close kills the scale tween started in Show.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the coin amount and whether this is the first reward; the dialog reads both in Show and
/// OnReward.
/// </summary>
public class VIPDailyRewardDialogContext : DialogContext
{
    public VIPDailyRewardDialogContext(bool isFirstReward, int coin, string from = null) : base(from)
    {
        Coin = coin;
        IsFirstReward = isFirstReward;
    }
    public int Coin { get; protected set; }

    public bool IsFirstReward { get; protected set; }
}

public class VIPDailyRewardDialog : Dialog<VIPDailyRewardDialogContext>
{
    [SerializeField]
    private Transform dialogContainer;

    [SerializeField]
    private GameObject mulitpleRewardContainer;
    [SerializeField]
    private GameObject coinRewardContainer;


    [SerializeField]
    private Text coinsText;

    [SerializeField]
    private Text mulitpleRewardCoinText;

    [SerializeField]
    private Image mulitpleRewardCoinImage;
    [SerializeField]
    private Image coinImage;

    [SerializeField]
    private ParticleSystem[] mulitpleRewardParticleSystems;
    [SerializeField]
    private ParticleSystem coinParticleSystem;

    /// <summary>
    /// Scale-in sequence created in Show and killed in Close, so Close expects Show to have run
    /// first.
    /// </summary>
    private Sequence tweener;
    /// <summary>
    /// Set only in Show; it decides both the layout shown and which reward path OnReward takes.
    /// </summary>
    private bool isMultipleReward;
    /// <summary>
    /// Guards the three close paths so coins are granted and Close scheduled at most once per
    /// dialog.
    /// </summary>
    private bool isClicked;


    public override void Show()
    {
        base.Show();
        // Vector3.forward is (0, 0, 1), so the panel starts flat in x and y and the tween grows it
        // to full size; SetUpdate(true) lets it run on unscaled time.
        dialogContainer.localScale = Vector3.forward;

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        if (dialogContext != null && dialogContext.IsFirstReward)
        {
            isMultipleReward = true;
        }

        if (isMultipleReward)
        {
            if (mulitpleRewardParticleSystems != null && mulitpleRewardParticleSystems.Length > 0)
            {
                foreach (ParticleSystem particleSystem in mulitpleRewardParticleSystems)
                {
                    particleSystem.gameObject.SetActive(true);
                    particleSystem.Play();
                }
            }

            this.mulitpleRewardCoinText.text = string.Format("+{0}", dialogContext.Coin);
        }
        else
        {
            if (coinParticleSystem)
            {
                coinParticleSystem.gameObject.SetActive(true);
                coinParticleSystem.Play();
            }

            this.coinsText.text = string.Format("+{0}", dialogContext.Coin);
        }

        // Exactly one of the two containers ends up active, matching the chosen layout.
        this.mulitpleRewardContainer.SetActive(this.isMultipleReward);
        this.coinRewardContainer.SetActive(!this.isMultipleReward);

    }

    void OnDestroy()
    {
        if (mulitpleRewardParticleSystems != null && mulitpleRewardParticleSystems.Length > 0)
        {
            foreach (ParticleSystem particleSystem in mulitpleRewardParticleSystems)
            {
                if (particleSystem && particleSystem.gameObject.activeSelf)
                {
                    Destroy(particleSystem);
                }
            }
        }

        if (coinParticleSystem)
        {
            Destroy(coinParticleSystem);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isClicked)
            {
                return;
            }
            isClicked = true;
            OnReward();
            // Close runs later through Timer rather than at once, after the reward has been
            // granted.
            Timer.Schedule(1, () => { Close(); }, this);
        }
    }

    public void OnCloseClicked()
    {
        if (isClicked)
        {
            return;
        }
        isClicked = true;
        OnReward();
        Timer.Schedule(1, () => { Close(); }, this);
    }

    public void OnCollectButtonClick()
    {
        if (isClicked)
        {
            return;
        }
        isClicked = true;

        OnReward();
        Timer.Schedule(1, () => { Close(); }, this);
    }

    private void OnReward()
    {
        if (this.isMultipleReward)
        {
            // The coins are handed to AddCoinsAnimation together with the world position of the
            // coin image in the active layout.
            AddCoinsAnimation.AddCoins(dialogContext.Coin, mulitpleRewardCoinImage.transform.position, true);
            StickUpgradeManager.Instance.UnlockVIPStickman();
        }
        else
        {

            AddCoinsAnimation.AddCoins(dialogContext.Coin, coinImage.transform.position, true);

        }

        // Runs on both paths, so every collection records its time through UserStrategy.
        UserStrategy.RecordVIPRewardCoinssGotTime();
    }



    public override void Close()
    {

        tweener.Kill();
        tweener = null;

        base.Close();
    }


}
