/*
 * Shows a bundle purchase offer with particles and a looping light sweep, freezes game time while
 * open, and reacts to a successful payment for this bundle. Show starts the pop-in, particles and
 * sweep, pauses time, subscribes to payment events and reports a show event. A matching payment
 * closes the offer and opens a 500-coin reward dialog. OnDestroy stops the particles and the sweep
 * and unsubscribes; it restores time only if Close did not already.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SuperiorBundleDialog : Dialog
{
    [SerializeField]
    private Transform dialogContainer;
    [SerializeField]
    private ParticleSystem[] particleSystems;
    [SerializeField]
    private GameObject flashShadow;

    private Sequence tweener;
    private Sequence flashTweener;

    private float startFlashShadowX;

    /// <summary>
    /// Cleared by Close, which restores time itself, so OnDestroy resumes time only when the dialog
    /// is destroyed some other way.
    /// </summary>
    private bool resumeGameOnDestroy = true;
    private bool noRemindAgain = true;

    public override void Show()
    {
        base.Show();
        dialogContainer.localScale = Vector3.forward;

        startFlashShadowX = flashShadow.transform.localPosition.x;

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f)
            .SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        if (particleSystems != null && particleSystems.Length > 0)
        {
            foreach (var particle in particleSystems)
            {
                particle.gameObject.SetActive(true);
                particle.Play();
            }
        }

        if (flashShadow)
        {
            flashTweener = DOTween.Sequence();
            // Moves the shadow from its start X to the mirrored X in 0.6 s, pauses 1 s, and
            // repeats indefinitely on unscaled time.
            flashTweener.Append(flashShadow.transform.DOLocalMoveX(-startFlashShadowX, 0.6f));
            flashTweener.AppendInterval(1f);
            flashTweener.SetLoops(-1);
            flashTweener.SetUpdate(true);
        }

        Time.timeScale = 0f;

        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);

        PlatformUtils.ReportRealTimeEvent("super_bundle", "guide_dialog", "show");
    }

    private void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            Time.timeScale = 1f;
        }

        if (particleSystems != null && particleSystems.Length > 0)
        {
            foreach (var it in particleSystems)
            {
                if (it && it.gameObject.activeSelf)
                {
                    // Destroys the ParticleSystem component on each still-active object, not the
                    // object itself.
                    Destroy(it);
                }
            }
        }

        if (flashTweener != null)
        {
            flashTweener.Kill();
        }

        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public void OnPayButtonClick()
    {
        MonoSingleton<Controllers.PaymentController>.Instance.PaySuperiorBundle();
        PlatformUtils.ReportRealTimeEvent("super_bundle", "guide_dialog", "pay");
    }

    public void OnPaySuccess(AppEvent<string> appEvent)
    {
        string productId = appEvent.data;
        if (productId == "superior_bundle"){
            // Unsubscribing before closing keeps a second success event for the same product from
            // opening another reward dialog.
            Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
            Close();

            DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
            CPlayerPrefs.RecordRewardCoinGotTime();

            PlatformUtils.ReportRealTimeEvent("super_bundle", "guide_dialog", "pay_success");
        }
    }

    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        Time.timeScale = 1f;
        resumeGameOnDestroy = false;
        base.Close();
    }
}
