/*
 * Runs a reward roulette with nine slots and a fixed empty center. It pauses the game and steps a
 * highlight around the eight outer slots on real time until it lands on a target chosen up front,
 * either by forced rules or by a weighted draw. Update drives the animation, Spin picks the
 * target, OnSpinStopped schedules GetReward, and GetReward grants coins, boosts, double coins or a
 * stickman. AfterGetReward then offers one ad-paid re-spin, shows the OK button, or closes. A
 * re-spin starts in OnSpinClicked, which requests a rewarded video, and only runs when an
 * ad-closed event follows an ad-rewarded event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpinRewardDialog : Dialog<SpinRewardDialogContext>
{
    /// <summary>
    /// Base seconds between highlight steps; SpinToItem resets switchDuration to this at the start
    /// of every spin.
    /// </summary>
    static float DURATION = 0.08f;
    /// <summary>
    /// Slot index that always holds the Empty value; GenerateItemValues inserts it here after
    /// shuffling, and both the highlight and the draw skip it.
    /// </summary>
    static int CenterIndex = 4;

    [SerializeField]
    protected RectTransform dialogContainer;

    [SerializeField]
    Button spinButton;

    [SerializeField]
    Button spinOK;

    [SerializeField]
    Image loadingImage;

    [SerializeField]
    Image videoIconImage;

    [SerializeField]
    Transform contentTransform;

    [SerializeField]
    SpinRewardItem itemPrefab;

    /// <summary>
    /// Reward table, parallel to items by index; its chance values are relative weights, not
    /// percentages, and GetReward and RemoveSmallCoinsChance lower them during the dialog's life.
    /// </summary>
    List<SpinRewardItemValue> itemValues;
    List<SpinRewardItem> items;

    /// <summary>
    /// Real-time stamp of the last highlight step; Update keeps refreshing it while idle so a new
    /// spin waits one full interval before its first step.
    /// </summary>
    float lastTime;

    /// <summary>
    /// Grid index of the highlighted slot and its position within indexSortList; both stay -1 until
    /// the first step.
    /// </summary>
    int selectedItemIndex = -1;
    int selectedSortItemIndex = -1;
    int spinTargetIndex;
    float switchDuration = DURATION;

    int switchCount;
    bool isSpinning;
    int spinTimes;

    bool isRewarded;
    bool isFreeSpinGot;

    public SpinRewardDialog()
    {
        // The eight slot indices other than CenterIndex, in the order the highlight visits them;
        // if the slots form a three-by-three grid in row order, this walks its outer ring.
        this.indexSortList = new List<int> { 0,1,2,5,8,7,6,3 };
    }


    List<int> indexSortList;

    // ================================================================================
    // Core.
    // --------------------------------------------------------------------------------

    public override void Show()
    {
        base.Show();

        GenerateItemValues();
        GenerateItems();

        // Pop up animation.
        if (dialogContext.PopupWithAnimation)
        {
            // Starting from scale (0,0,1) keeps the container flat until the OutBack tween grows
            // it; SetUpdate(true) lets the tween run while timeScale is 0.
            dialogContainer.localScale = Vector3.forward;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
            sequence.SetUpdate(true);
        }

        lastTime = Time.realtimeSinceStartup;

        // Pauses scaled time for the whole dialog; Update and the reward timer use real time so
        // the spin still animates, and OnDestroy restores 1.
        Time.timeScale = 0;
        // The first spin is free and starts right away.
        Spin();

        // Listen for video ad events.
        if (!dialogContext.DisableSpinAgain)
        {
            // Only these two view ids subscribe to ad events; OnDestroy unsubscribes the same set
            // under the same checks.
            if (dialogContext.ViewId == ViewId.SpinRewardSpecial)
            {
                Reg.EventDispatcher.AddEventListener<AppEvent>("doubleVideoLoaded", OnVideoLoaded);
                Reg.EventDispatcher.AddEventListener<AppEvent<string>>("doubleVideoRewarded", OnVideoReward);
                Reg.EventDispatcher.AddEventListener<AppEvent>("doubleVideoClosed", OnVideoClosed);
            }
            else if (dialogContext.ViewId == ViewId.SpinRewardContinue)
            {
                Reg.EventDispatcher.AddEventListener<AppEvent<string>>("challengeContinue2VideoRewarded", OnVideoReward);
                Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinue2VideoLoaded", OnVideoLoaded);
                Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinue2VideoClosed", OnVideoClosed);
            }
        }
    }

    void OnDestroy()
    {
        Time.timeScale = 1;
        if (dialogContext != null && !dialogContext.DisableSpinAgain)
        {
            if (dialogContext.ViewId == ViewId.SpinRewardSpecial)
            {
                Reg.EventDispatcher.RemoveEventListener<AppEvent>("doubleVideoLoaded", OnVideoLoaded);
                Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("doubleVideoRewarded", OnVideoReward);
                Reg.EventDispatcher.RemoveEventListener<AppEvent>("doubleVideoClosed", OnVideoClosed);
            }
            else if (dialogContext.ViewId == ViewId.SpinRewardContinue)
            {
                Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("challengeContinue2VideoRewarded", OnVideoReward);
                Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinue2VideoLoaded", OnVideoLoaded);
                Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinue2VideoClosed", OnVideoClosed);
            }
        }
    }

    void Update()
    {
        // Idle frames keep lastTime current, so no backlog of steps fires when spinning starts.
        if (!isSpinning)
        {
            lastTime = Time.realtimeSinceStartup;
            return;
        }

        var currentTime = Time.realtimeSinceStartup;

        // Switch to next.
        var deltaTime = currentTime - lastTime;
        // At most one step per frame, however long the frame took.
        if (deltaTime >= switchDuration)
        {
            SelectItem(selectedSortItemIndex + 1);
            lastTime = Time.realtimeSinceStartup;

            // Prolong DURATION.
            if (switchCount > 24)
            {
                // From the 26th step on, each step adds 0.025 s, so the highlight slows: after
                // step 26 the interval is 0.105 s, after step 30 it is 0.205 s.
                switchDuration += 0.025f;
            }

            // Done.
            if (switchCount > 34 && selectedItemIndex == spinTargetIndex)
            {
                // switchCount is checked before it increments, so stopping is possible from the
                // 36th step and happens within the next eight, when the ring reaches the target; a
                // spin takes 36 to 43 steps.
                isSpinning = false;
                OnSpinStopped();
            }

            switchCount++;
        }
    }

    // ================================================================================
    // Item values & items.
    // --------------------------------------------------------------------------------

    void GenerateItemValues()
    {
        // Two eight-entry tables; weights total 90 or 100 in the first and between 55 and 95 in
        // the second, depending on the UserStrategy checks in the helpers below.
        if (PlatformUtils.IsHideStickmanStage())
        {
            itemValues = new List<SpinRewardItemValue>
            {
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPackSmall, itemValue = 100, chance = 20.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPackMedium, itemValue = 200, chance = 20.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack300, itemValue = 300, chance = 10.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack500, itemValue = 500, chance = 5.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack50, itemValue = 50, chance = 10.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack150, itemValue = 150, chance = 15.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack250, itemValue = 250, chance = 10.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.DoubleCoins, chance = GetDoubleCoinsChance() },
            };
        }
        else
        {
            itemValues = new List<SpinRewardItemValue>
            {
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPackSmall, itemValue = 100, chance = 10.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPackMedium, itemValue = 200, chance = 30.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack300, itemValue = 300, chance = 10.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.CoinPack500, itemValue = 500, chance = 5.0f },
                new SpinRewardItemValue { itemType = SpinRewardItemType.Booster1, itemValue = 1, chance = GetBoostChance(SpinRewardItemType.Booster1) },
                new SpinRewardItemValue { itemType = SpinRewardItemType.Booster2, itemValue = 2, chance = GetBoostChance(SpinRewardItemType.Booster2) },
                new SpinRewardItemValue { itemType = SpinRewardItemType.DoubleCoins, chance = GetDoubleCoinsChance() },
                new SpinRewardItemValue { itemType = SpinRewardItemType.Stickman, chance = 0 },
            };
        }

        // Shuffle item values.
        CollectionHelper.Shuffle(itemValues);

        // Add item value to the center.
        var centerItemValue = new SpinRewardItemValue { itemType = SpinRewardItemType.Empty, itemValue = 0, chance = 0 };
        // Shuffling before the insert varies where rewards sit while the Empty value always lands
        // at CenterIndex, giving nine entries, one per slot.
        itemValues.Insert(CenterIndex, centerItemValue);
    }

    /// <summary>
    /// Gives DoubleCoins zero weight once the feature is enabled, which RewardDoubleCoins does on
    /// winning it, so it is not drawn again in a later dialog.
    /// </summary>
    float GetDoubleCoinsChance()
    {
        if (UserStrategy.IsDoubleCoinsFuncEnable())
        {
            return 0;
        }
        return 10;
    }

    /// <summary>
    /// Booster1 weighs 20 and Booster2 weighs 10, or both weigh 0 when reward boosts are disabled.
    /// </summary>
    float GetBoostChance(SpinRewardItemType type)
    {
        if (UserStrategy.IsDisableRewardBoost())
        {
            return 0;
        }
        return type == SpinRewardItemType.Booster2 ? 10 : 20;
    }

    /// <summary>
    /// Zeroes the weight of the CoinPackSmall entry so the re-spin started from OnSpinClicked
    /// cannot land on the 100-coin pack; the entry is read, changed and stored back into the list.
    /// </summary>
    void RemoveSmallCoinsChance()
    {
        for (var i = 0; i < itemValues.Count; ++i)
        {
            var item = itemValues[i];
            if (item.itemType == SpinRewardItemType.CoinPackSmall)
            {
                item.chance = 0;
                itemValues[i] = item;
            }
        }
    }

    /// <summary>
    /// Instantiates one item per table entry in table order, so items[i] shows itemValues[i]; the
    /// Empty center is instantiated too.
    /// </summary>
    void GenerateItems()
    {
        items = new List<SpinRewardItem>();

        for (var i = 0; i < itemValues.Count; ++i)
        {
            var itemValue = itemValues[i];
            var item = Instantiate(itemPrefab, contentTransform);
            item.SetItemValue(itemValue);
            items.Add(item);
        }
    }

    // ================================================================================
    // Spin control.
    // --------------------------------------------------------------------------------

    void SelectItem(int index)
    {
        // Wraps the ring position, so Update can keep passing position + 1; from -1 the first step
        // lands on position 0, slot 0, and a later spin continues from wherever the last one
        // stopped.
        selectedSortItemIndex = index % indexSortList.Count;
        selectedItemIndex = indexSortList[selectedSortItemIndex];
        for (var i = 0; i < items.Count; ++i)
        {
            // Skip empty
            if (i == CenterIndex)
            {
                continue;
            }

            // Hilight.
            items[i].SetHilightShowing(i == selectedItemIndex);
        }

        // Play sound
        SoundHelper.Spin();
    }

    /// <summary>
    /// Only arms the animation; Update performs the steps and calls OnSpinStopped once the target
    /// is reached.
    /// </summary>
    void SpinToItem(int index)
    {
        switchCount = 0;
        spinTargetIndex = index;
        switchDuration = DURATION;
        isSpinning = true;
    }

    /// <summary>
    /// The reward is granted half a second of real time later, since scaled time is paused.
    /// </summary>
    void OnSpinStopped()
    {
        items[selectedItemIndex].SetSelected();
        Timer.ScheduleRealtime(0.5f, GetReward, this);

        SoundHelper.SpinFinish();
    }

    /// <summary>
    /// Returns the first slot holding the type, or 0 when none does, so a forced type missing from
    /// the current table (Stickman and boosters exist only in the second) lands on whatever was
    /// shuffled to slot 0.
    /// </summary>
    int GetItemTypeIndex(SpinRewardItemType type)
    {
        for (var i = 0; i < itemValues.Count; ++i)
        {
            if (itemValues[i].itemType == type)
            {
                return i;
            }
        }
        return 0;
    }

    // ================================================================================
    // Spin.
    // --------------------------------------------------------------------------------

    void Spin()
    {
        // Stays hidden for the whole spin; AfterGetReward shows it again only if a re-spin is
        // allowed.
        spinButton.gameObject.SetActive(false);
        // Stays 0 unless a rule below picks a slot; forced picks ignore weights, so they can
        // choose a weight-0 entry such as Stickman, and the lucky-reward ones apply only while
        // spinTimes is 0.
        var selectedIndex = 0;

        // youwin dialog第一次发medium
        if (dialogContext.IsGuideSpin)
        {
            selectedIndex = GetItemTypeIndex(SpinRewardItemType.CoinPackMedium);
        }
        // 幸运奖励，第一次spin抽中boost2
        else if (spinTimes == 0 && UserStrategy.IsLuckyRewardBoost())
        {
            selectedIndex = GetItemTypeIndex(SpinRewardItemType.Booster2);
        }
        // 幸运奖励，第一次spin抽中doublecoins
        else if (spinTimes == 0 && UserStrategy.IsLuckyRewardDoubleCoins())
        {
            selectedIndex = GetItemTypeIndex(SpinRewardItemType.DoubleCoins);
        }
        // 幸运奖励，第一次spin抽中金色火柴人解锁
        else if (spinTimes == 0 && UserStrategy.IsLuckyRewardStickman())
        {
            selectedIndex = GetItemTypeIndex(SpinRewardItemType.Stickman);
        }
        else
        {
            // Calculate total chance.
            var totalChance = 0f;
            // The Empty center has weight 0, so it does not change the total.
            foreach (var itemValue in this.itemValues)
            {
                totalChance += itemValue.chance;
            }

            // Select item.
            var chance = UnityEngine.Random.Range(0, totalChance);
            // Subtracts each weight from the roll until the roll falls inside one: with weights
            // 10, 30, 10 and a roll of 35, 35 is not below 10 so 25 remains, and 25 is below 30 so
            // the second slot wins. Weight-0 entries never win, and if no slot takes the roll
            // selectedIndex stays 0.
            for (var index = 0; index < this.itemValues.Count; ++index)
            {
                var itemValue = this.itemValues[index];
                if (itemValue.itemType == SpinRewardItemType.Empty)
                {
                    continue;
                }

                if (chance < itemValue.chance)
                {
                    selectedIndex = index;
                    break;
                }

                chance -= itemValue.chance;
            }
        }

        // Spin times.
        spinTimes++;
        // Plug in breakpoint here to choose reward item
        SpinToItem(selectedIndex);
    }

    /// <summary>
    /// Clears the previous winner's look, drops the small coin pack from the draw, reports
    /// analytics and requests the rewarded video; the spin itself starts in OnVideoClosed.
    /// </summary>
    public void OnSpinClicked()
    {
        items[selectedItemIndex].Reset();

        RemoveSmallCoinsChance();
        if (!dialogContext.DisableSpinAgain)
        {
            if (dialogContext.ViewId == ViewId.SpinRewardSpecial)
            {
                PlatformUtils.ReportRealTimeEvent(dialogContext.LogTag, "click", dialogContext.IsGuideSpin ? "guide_spin_again" : "spin_again");
            }
            else
            {
                PlatformUtils.ReportRealTimeEvent(dialogContext.LogTag, "spin_again", "click");
            }
        }
        VideoController.Instance.TryLookVideo(dialogContext.ViewId == ViewId.SpinRewardSpecial ? AppHintRewardAd.Double : AppHintRewardAd.ChallengeContinue2);
    }

    /// <summary>
    /// Runs once per spin after OnSpinStopped; dropping the winner's weight to 0 keeps a re-spin
    /// from repeating it.
    /// </summary>
    void GetReward()
    {
        // Update chance.
        var itemValue = itemValues[selectedItemIndex];
        itemValue.chance = 0;
        itemValues[selectedItemIndex] = itemValue;

        var isDelayClose = false;
        // spinTimes is already incremented, so after the first spin it is 1 and one re-spin is
        // offered; after the re-spin it is 2 and none is.
        var canSpinAgain = !dialogContext.DisableSpinAgain && spinTimes < 2;
        Sequence delay = DOTween.Sequence();
        delay.AppendInterval(1.0f);

        switch (itemValue.itemType)
        {
            case SpinRewardItemType.CoinPack50:
            case SpinRewardItemType.CoinPack150:
            case SpinRewardItemType.CoinPack250:
            case SpinRewardItemType.CoinPackSmall:
            case SpinRewardItemType.CoinPackMedium:
            case SpinRewardItemType.CoinPack300:
            case SpinRewardItemType.CoinPack500:
                // Only coin packs ever set isDelayClose; the other rewards pass false, so without
                // a re-spin they close the dialog directly instead of showing the OK button.
                if (!canSpinAgain)
                {
                    isDelayClose = true;
                }
                AddCoinsAnimation.AddCoins(itemValue.itemValue, items[selectedItemIndex].transform.position, true);
                AfterGetReward(canSpinAgain, isDelayClose);
                break;
            case SpinRewardItemType.Booster1:
            case SpinRewardItemType.Booster2:
                // The guide variant follows the same lucky-boost flag that can force Booster2 on
                // the first spin.
                bool isShowGuide = UserStrategy.IsLuckyRewardBoost();
                RewardBoost(itemValue, isShowGuide, canSpinAgain, isDelayClose);
                break;
            case SpinRewardItemType.DoubleCoins:
                RewardDoubleCoins(canSpinAgain, isDelayClose);
                break;
            case SpinRewardItemType.Stickman:
                RewardStickman(canSpinAgain, isDelayClose);;
                break;
        }
    }

    /// <summary>
    /// The re-spin button is interactable only if the matching ad is already loaded; otherwise a
    /// loading image shows until OnVideoLoaded enables it.
    /// </summary>
    void AfterGetReward(bool canSpinAgain, bool isDelayClose)
    {
        // Spin again.
        if (canSpinAgain)
        {
            spinButton.gameObject.SetActive(true);
            bool canPlayAd = dialogContext.ViewId == ViewId.SpinRewardSpecial ? AppHintRewardAd.Double.IsLoadedWhenShow() : AppHintRewardAd.ChallengeContinue2.IsLoadedWhenShow();
            spinButton.interactable = canPlayAd;
            loadingImage.gameObject.SetActive(!canPlayAd);
            videoIconImage.gameObject.SetActive(canPlayAd);
        }

        // OK button.
        else if (isDelayClose)
        {
            spinOK.gameObject.SetActive(true);
        }
        else
        {
            Close();
        }
    }
    /// <summary>
    /// Grants itemValue free boosts (1 or 2) at once, then shows a reward dialog; the rest of the
    /// flow waits for that dialog's button.
    /// </summary>
    void RewardBoost(SpinRewardItemValue selectedItemValue, bool isShowGuide, bool canSpinAgain, bool isDelayClose)
    {
        CPlayerPrefs.AddFreeBoostTimes(selectedItemValue.itemValue);
        if (isShowGuide)
        {
            CPlayerPrefs.SetBool("is_show_boost_reward_guide", true);
            CPlayerPrefs.Save();
        }
        DialogUtil.ShowDialogWithContext("StageItemUpgradedDialog", new StageItemUpgradedDialogContext(null, items[selectedItemIndex].GetIconSprite(), "REWARD", string.Format("Boost X{0}", selectedItemValue.itemType == SpinRewardItemType.Booster2 ? 2 : 1), isShowGuide ? "USE NOW" : "CLAIM", () =>
        {
            if (isShowGuide)
            {
                Reg.isShowBoostGuide = true;
                SceneNavigator.GoHome();
                // Forcing both flags false makes the following AfterGetReward close this dialog,
                // alongside the move home.
                canSpinAgain = false;
                isDelayClose = false;
                GameRecord.CurrentLevel += 1;
            }
            AfterGetReward(canSpinAgain, isDelayClose);
        }, 2f));
    }

    /// <summary>
    /// With no rare stickman available the reward is skipped and the flow continues as if granted.
    /// </summary>
    void RewardStickman(bool canSpinAgain, bool isDelayClose)
    {
        StickUpgradeItem item = StickUpgradeManager.Instance.GetRareStickmanItem(false);
        if(item == null)
        {
            AfterGetReward(canSpinAgain, isDelayClose);
            return;
        }
        Sprite stickmanSprite = StickUpgradeManager.Instance.GetStickmanSprite(item);
        // The unlock happens before the dialog shows, so it holds even if that dialog's button is
        // never pressed.
        StickUpgradeManager.Instance.UnlockStickman(item.id);
        DialogUtil.ShowDialogWithContext("StageItemUpgradedDialog", new StageItemUpgradedDialogContext(null, stickmanSprite, "REWARD", "RARE", "UPGRADE", () =>
        {
            SceneNavigator.GoHome();
            Reg.isShowStickmanShowcaseDialog = true;
            Reg.rareStickmanItem = item;
            GameRecord.CurrentLevel += 1;
            AfterGetReward(canSpinAgain, isDelayClose);
        }, 1.5f));
    }

    void RewardDoubleCoins(bool canSpinAgain, bool isDelayClose)
    {
        UserStrategy.SetDoubleCoinsFuncEnable(true);
        // Unlike the boost and stickman paths, the flow continues without waiting for the shown
        // dialog; its second argument is true on the re-spin.
        DialogUtil.ShowDialogWithContext("GiftRemindDialog", new GiftRemindDialogContext(GiftType.DoubleCoins, spinTimes >= 2));
        AfterGetReward(canSpinAgain, isDelayClose);
    }

    /// <summary>
    /// Acts only while the re-spin button is showing; AfterGetReward checks the load state itself
    /// when it shows the button.
    /// </summary>
    void OnVideoLoaded(AppEvent evt)
    {
        if (spinButton.gameObject.activeSelf)
        {
            spinButton.interactable = true;
            loadingImage.gameObject.SetActive(false);
            videoIconImage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Marks that the ad paid out; the spin waits for the close event.
    /// </summary>
    void OnVideoReward(AppEvent<string> evt)
    {
        isRewarded = true;
        UserStrategy.RecordVideoAdWatchTimes();
    }

    /// <summary>
    /// Spins only when a reward event came first, clearing the flag so one ad gives one spin; an ad
    /// closed without reward leaves the re-spin button in place.
    /// </summary>
    void OnVideoClosed(AppEvent evt)
    {
        if (isRewarded)
        {
            isRewarded = false; 
            Spin();
            if (dialogContext.ViewId == ViewId.SpinRewardContinue)
            {
                PlatformUtils.ReportRealTimeEvent(dialogContext.LogTag, "spin_again_reward", string.Empty);
            }
        }
    }
}
