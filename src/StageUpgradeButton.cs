/*
 * Drives one upgrade shop button. It shows the current upgrade item's coin price or unlock level,
 * a badge with the count StickUpgradeManager reports, and a progress fill. A click spends coins
 * and upgrades through the manager, reports analytics and shows the upgraded-item dialog, then
 * refreshes the button with the manager's next item. SetContent must run before any click, because
 * it sets both upgradeItem and type. The coin listener added in Start and removed in OnDestroy
 * keeps the badge and the bounce in step with the coin balance.
 */
using DG.Tweening;
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageUpgradeButton : MonoBehaviour
{

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private GameObject upgradeMark;

    [SerializeField]
    private Image coinImage;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Text upgradeText;

    [SerializeField]
    private Text infoText;

    [SerializeField]
    private Text levelText;

    [SerializeField]
    private Image progressImage;

    [SerializeField]
    private FadeUpAway infoPrefab;

    [SerializeField]
    public StageController stageController;

    /// <summary>
    /// Set by SetContent. For a non-null item, the item's own upgrade type decides this; the
    /// buttonType argument is used only when the item is null.
    /// </summary>
    private StageUpgradeButtonType type;
    private UpgradeItem upgradeItem;
    private bool mIsFromGuide;
    /// <summary>
    /// Counts clicks made while mIsFromGuide is set. It is never reset, so once it reaches 4 every
    /// later guided click closes the guide.
    /// </summary>
    private int count = 0;

    /// <summary>
    /// Holds one looping bounce sequence that is reused across calls. It is set back to null after
    /// StopBouncingAnim kills it.
    /// </summary>
    private Sequence bouncingAnim;

    private void Start()
    {
       Reg.OnCoinCountChanged.AddListener(OnCoinCountChanged);
    }

    private void OnDestroy()
    {
        Reg.OnCoinCountChanged.RemoveListener(OnCoinCountChanged);
    }

    /// <summary>
    /// Stickman and Dancer items map to StickmanUpgrade and any other item maps to ItemUpgrade. For
    /// example, SetContent(null, StageUpgradeButtonType.StickmanUpgrade) keeps StickmanUpgrade, so
    /// the level label still shows the stickman total before SetEmpty runs.
    /// </summary>
    public void SetContent(UpgradeItem upgradeItem, StageUpgradeButtonType buttonType = StageUpgradeButtonType.ItemUpgrade, bool isFromGuide = false)
    {
        this.upgradeItem = upgradeItem;
        mIsFromGuide = isFromGuide;
        if (upgradeItem != null)
        {
            if(upgradeItem.UpgradeType == StickUpgradeType.Stickman || upgradeItem.UpgradeType == StickUpgradeType.Dancer)
            {
                type = StageUpgradeButtonType.StickmanUpgrade;
            }
            else
            {
                type = StageUpgradeButtonType.ItemUpgrade;
            }
        }
        else
        {
            type = buttonType;
        }

        // The level label is filled before the null check, so an empty button still shows the
        // total level for its type.
        if (levelText != null)
        {
            if(type == StageUpgradeButtonType.StickmanUpgrade)
            {
            levelText.text = string.Format("{0}", StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel());
            }
            else
            {
                levelText.text = string.Format("{0}", StickUpgradeManager.Instance.GetTotalItemUpgradeLevel());

            }
        }

        if (upgradeItem == null)
        {
            SetEmpty();
            return;
        }
        upgradeMark.SetActive(false);

        // The item is unlocked once the displayed max passed level reaches UnlockProgress. With
        // UnlockProgress 5, level 5 shows the price and level 4 shows the lock and "lv.5".
        int level = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
        if (level >= upgradeItem.UnlockProgress)
        {
            coinImage.gameObject.SetActive(true);
            lockImage.gameObject.SetActive(false);
            // The "0.#" format drops a zero fraction and keeps one decimal, so 120 shows "120" and
            // 12.34 shows "12.3".
            infoText.text = upgradeItem.UnlockCoins.ToString("0.#");

            // 购买提示标记
            int count = 0;
            if(type == StageUpgradeButtonType.StickmanUpgrade)
            {
                count = StickUpgradeManager.Instance.GetStickUpgradeCount();
            }
            else
            {
                count = StickUpgradeManager.Instance.GetItemUpgradeCount();
            }

            if (count > 0)
            {
                upgradeMark.SetActive(true);
                upgradeText.text = count.ToString();

                // 购买动画
                PlayBouncingAnim();
            }
        }
        else
        {
            coinImage.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            infoText.text = string.Format("lv.{0}", upgradeItem.UnlockProgress);

        }

        if (progressImage != null)
        {
            if (type == StageUpgradeButtonType.StickmanUpgrade)
            {
                progressImage.fillAmount = StickUpgradeManager.Instance.GetStickmanUpgradeProgress();
            }
            else
            {
                progressImage.fillAmount = StickUpgradeManager.Instance.GetItemUpgradeProgress();
            }
        }
    }

    /// <summary>
    /// Shows a locked button with no price, no badge and a full progress bar.
    /// </summary>
    private void SetEmpty()
    {
        upgradeMark.SetActive(false);
        coinImage.gameObject.SetActive(false);
        lockImage.gameObject.SetActive(true);

        infoText.text = string.Empty;
        infoText.SetNativeSize();
        if (progressImage != null)
        {
            progressImage.fillAmount = 1.0f;
        }
    }

    /// <summary>
    /// Does nothing when there is no item or the item is still locked. When coins fall short, it
    /// opens the play-game guide dialog instead of upgrading.
    /// </summary>
    public void OnUpgradeItemClicked()
    {

        int maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
        if (upgradeItem != null && maxPassedLevel >= upgradeItem.UnlockProgress)
        {
            if (GameRecord.CoinsVolume >= upgradeItem.UnlockCoins)
            {
                GameRecord.CostCoins(upgradeItem.UnlockCoins);
                bool upgraded = StickUpgradeManager.Instance.UpgradeItem(upgradeItem.UpgradeType);
                if (upgraded)
                {
                    string eventName = null;
                    
                    // The type picks the platform event and the Firebase event name. The default
                    // case leaves eventName null, so no Firebase event is sent.
                    switch (type)
                    {
                        case StageUpgradeButtonType.ItemUpgrade:
                            PlatformUtils.ReportEvent(
                                "stage", 
                                "ItemUpgrade", 
                                StickUpgradeManager.Instance.GetTotalItemUpgradeLevel().ToString()
                            );
                            eventName = "upgrade_item";
                            break;
                        case StageUpgradeButtonType.StickmanUpgrade:
                            PlatformUtils.ReportEvent(
                                "stage", 
                                "StickmanUpgrade", 
                                StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel().ToString()
                            );
                            eventName = "upgrade_stickman";
                            break;
                        default:
                            break;
                    }
                    
                    // The parameters are read after the upgrade, so the levels and coin volume
                    // reflect the state after purchase. They are sent as one JSON string.
                    if (eventName != null) {
                        JSONObject eventOptionalParams = new JSONObject();
                        eventOptionalParams.Add("level_name", GameRecord.GetLevelName(GameRecord.CurrentLevel));
                        eventOptionalParams.Add(
                            "item_upgrade_level", 
                            StickUpgradeManager.Instance.GetTotalItemUpgradeLevel().ToString()
                        );
                        eventOptionalParams.Add(
                            "stickman_upgrade_level", 
                            StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel().ToString()
                        );
                        eventOptionalParams.Add("coin_volume", GameRecord.CoinsVolume.ToString());
                        eventOptionalParams.Add(
                            "stage_level", 
                            StickUpgradeManager.Instance.GetStageLevel().ToString()
                        );
                        FirebaseAnalyticsUtil.SendEvent(eventName, eventOptionalParams.ToString());
                    }

                    string title = $"New {StickUpgradeManager.GetUpgradeItemName(upgradeItem.UpgradeType)}";
                    // The level is read after the upgrade, so the dialog shows the prefab for the
                    // new level.
                    int level = StickUpgradeManager.Instance.GetItemUpgradeLevel(upgradeItem.UpgradeType);
                    GameObject prefab = stageController.GetItemPrefabByType(upgradeItem.UpgradeType, level);
                    // This copy keeps the dialog callback tied to this item, even after the
                    // delayed SetContent replaces upgradeItem.
                    var upgradeType = upgradeItem.UpgradeType;

                    DialogUtil.ShowDialogWithContext(
                        "StageItemUpgradedDialog",
                        new StageItemUpgradedDialogContext(
                            prefab,
                            null,
                            null,
                            title,
                            () =>
                            {
                                Reg.EventDispatcher.DispatchEvent(StickUpgradeManager.GetUpgradeEventName(upgradeType));
                            },
                            null
                        )
                    );
                    
                   
                }

                UpgradeItem nextItem;
                if(type == StageUpgradeButtonType.StickmanUpgrade)
                {
                    nextItem = StickUpgradeManager.Instance.GetCurrentStickmanUpgradeItem();

                }
                else
                {
                    nextItem = StickUpgradeManager.Instance.GetCurrentUpgradeItem();
                }
           
         
                // After a successful upgrade, the bar is shown full first and the next item's
                // state is applied 0.1 s later. A failed upgrade refreshes at once.
                if (upgraded)
                {
                    if (progressImage != null)
                    {
                        progressImage.fillAmount = 1.0f;
                    }
                    Timer.Schedule(0.1f, () => { SetContent(nextItem, type,mIsFromGuide); }, this);
                }
                else
                {
                    SetContent(nextItem, type,mIsFromGuide);
                }

                // With count starting at 0, guided clicks one through four raise it to 4 and the
                // fifth invokes the guide close. Every guided click also asks for the upgrade
                // buttons to refresh.
                if(mIsFromGuide)
                {
                    if(count >= 4)
                    {
                        Reg.OnGuideDialogClose.Invoke();
                    }
                    else
                    {
                        count++;
                    }
        
                    Reg.OnRefreshUpgradeButton.Invoke();
                }
                

                // The floating text shows the new per-tap heart rate, so 2.5 shows "+2.5/s".
                FadeUpAway fadeInfo = Instantiate(infoPrefab, transform);
                fadeInfo.SetText(string.Format("+{0:0.#}/s", StickUpgradeManager.Instance.GetHeartCountPerTap()));

                SoundHelper.Upgrade();
            }
            else
            {
                DialogUtil.ShowDialog("PlayGameGuideDialog");

            }
        }
    }

    /// <summary>
    /// Recomputes the badge for this button's type whenever the coin balance changes. A count of
    /// zero hides the badge and discards the bounce sequence.
    /// </summary>
    private void OnCoinCountChanged()
    {
        int count = 0;
        if(type == StageUpgradeButtonType.StickmanUpgrade)
        {
            count = StickUpgradeManager.Instance.GetStickUpgradeCount();

        }
        else
        {
            count = StickUpgradeManager.Instance.GetItemUpgradeCount();

        }

        if (count > 0)
        {
            upgradeMark.SetActive(true);
            upgradeText.text = count.ToString();

            // 购买动画
            PlayBouncingAnim();
        }
        else
        {
            upgradeMark.SetActive(false);
            StopBouncingAnim();
        }
    }

    /// <summary>
    /// Builds the sequence only once. After a random 0.1–1 s delay, it scales to 1.15 in 0.12 s,
    /// eases back to 1 over 0.35 s, then waits a random 0.5–2 s and loops forever. Both random
    /// waits are chosen at build time, so every loop repeats the same timing.
    /// </summary>
    private void PlayBouncingAnim()
    {
        if (bouncingAnim == null)
        {
            bouncingAnim = DOTween.Sequence();
            bouncingAnim.AppendInterval(UnityEngine.Random.RandomRange(0.1f, 1f));
            bouncingAnim.Append(transform.DOScale(1.15f, 0.12f).SetEase(Ease.Linear));
            bouncingAnim.Append(transform.DOScale(1f, 0.35f).SetEase(Ease.OutQuad));
            bouncingAnim.AppendInterval(UnityEngine.Random.RandomRange(0.5f, 2f));
            bouncingAnim.SetLoops(-1);
        }
        bouncingAnim.Play();
    }

    private void StopBouncingAnim()
    {
        if (bouncingAnim != null)
        {
            // Passing false kills the tween without jumping it to its end state.
            bouncingAnim.Kill(false);
            bouncingAnim = null;
        }
    }

}
