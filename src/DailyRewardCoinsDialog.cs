/*
 * Shows a coin reward popup that scales in, pauses the game by setting Time.timeScale to 0 and
 * grants the context's coins from either button before closing. Close kills the tween, restores
 * time and clears resumeGameOnDestroy so OnDestroy does not reset it again. If the dialog is
 * destroyed without Close, OnDestroy still resumes time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardCoinsDialog : Dialog<DailyRewardCoinsDialogContext>
{
  


    [SerializeField]
    private Transform dialogContainer;

    [SerializeField]
    Text coinsAmount;

    [SerializeField]
    Image coins;

    [SerializeField]
    ParticleSystem particleSystem;

    Sequence tweener;

    bool resumeGameOnDestroy = true;

    bool noRemindAgain = true;
    public override void Show()
    {
        base.Show();
        // Vector3.forward zeroes x and y, so the panel starts invisible and grows to full size.
        dialogContainer.localScale = Vector3.forward;
        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        // Runs on unscaled time; without this the tween would freeze once timeScale becomes 0
        // below.
        tweener.SetUpdate(isIndependentUpdate: true);

        if (particleSystem)
        {
            particleSystem.gameObject.SetActive(true);
            particleSystem.Play();
        }
        Time.timeScale = 0;
        coinsAmount.text = string.Format("+{0}", dialogContext.Coin);
    }

    void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            Time.timeScale = 1;
        }
        if (particleSystem)
        {
            Destroy(particleSystem);
        }
    }

    public void OnCloseClicked()
    {
        AddCoinsAnimation.AddCoins(dialogContext.Coin, coins.transform.position, true);
        Close();
    }

    public void OnCollectButtonClick()
    {
        AddCoinsAnimation.AddCoins(dialogContext.Coin, coins.transform.position, true);
        Close();
    }


    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        Time.timeScale = 1;
        resumeGameOnDestroy = false;
        base.Close();
    }
}
