/*
 * Runs a small reward wheel: it builds four weighted rewards (the weights depend on the player's
 * displayed level), lays them out in a row and pauses the game. It then starts a spin at once.
 * Update moves a highlight from item to item on real time and slows down after a number of steps.
 * It stops on the target once enough steps have passed. After a half-second real-time delay, the
 * won reward's weight is zeroed and a gift dialog is shown for it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SmallSpinRewardDialog : Dialog
{
    [SerializeField] Button spinButton;
    [SerializeField] Button spinOK;
    [SerializeField] Image loadingImage;
    [SerializeField] Image videoIconImage;
    [SerializeField] Transform contentTransform;
    [SerializeField] SmallSpinRewardItem itemPrefab;

    List<SpinRewardItemValue> itemValues;
    List<SmallSpinRewardItem> items;

    /// <summary>
    /// Starting at -1 makes the first spin step highlight index 0.
    /// </summary>
    int selectedItemIndex = -1;
    float switchDuration = 0.1f;
    float lastTime;

    int spinTargetIndex;
    int switchCount;
    bool isSpinning;

    // Statistics
    int spinTimes = 0;

    bool isRewarded;
    bool isFreeSpinGot = false;

    public override void Show()
    {
        base.Show();

        GenerateItemValues();
        GenerateItems();

        var sequence = DOTween.Sequence();
        foreach (var item in items)
        {
            item.transform.DOScale(0, 0);
            sequence.Join(item.transform.DOScale(1, 0.15f).SetDelay(0.1f));
        }
        // Each item is forced to scale 0, then all grow together to 1 over 0.15s after a 0.1s
        // delay, on unscaled time because the game is paused.
        sequence.SetUpdate(true);

        lastTime = Time.realtimeSinceStartup;

        Time.timeScale = 0;

        Spin();

        Reg.EventDispatcher.AddEventListener<AppEvent>("close_dialog", OnCloseDialog);
    }

    void OnDestroy()
    {
        Time.timeScale = 1;

        Reg.EventDispatcher.RemoveEventListener<AppEvent>("close_dialog", OnCloseDialog);
    }

    void Update()
    {
        if (!isSpinning)
        {
            // Keeps lastTime current while idle, so the first step after a spin starts waits a
            // full switchDuration instead of firing at once.
            lastTime = Time.realtimeSinceStartup;
            return;
        }

        var currentTime = Time.realtimeSinceStartup;
        var passedTime = currentTime - lastTime;

        if (passedTime >= switchDuration)
        {
            SelectItem(selectedItemIndex + 1);

            lastTime = Time.realtimeSinceStartup;

            // From the 17th step (switchCount 16) on, each step lasts 0.025s longer than the one
            // before, so the highlight visibly slows.
            if (switchCount > 15)
            {
                switchDuration += 0.025f;
            }

            // The check runs after the highlight moves. With 4 items starting from index 0, the
            // 24th step lands on index 3, so target 3 stops there and target 0 stops one step
            // later.
            if (switchCount > 22 && selectedItemIndex == spinTargetIndex)
            {
                isSpinning = false;
                OnSpinStopped();
            }

            ++switchCount;
        }
    }

    void GenerateItemValues()
    {
        var displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);

        // Both tables sum to 100. Below display level 40 the hint is weighted 20 rather than 5.
        if (displayLevel < 40)
        {
            itemValues = new List<SpinRewardItemValue>
            {
                new SpinRewardItemValue{itemType = SpinRewardItemType.Hint, itemValue = 0, chance=20},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPack50, itemValue = 50, chance=40},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPackSmall, itemValue = 100, chance=30},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPackMedium, itemValue = 200, chance=10}
            };
        }
        else
        {
            itemValues = new List<SpinRewardItemValue>
            {
               new SpinRewardItemValue{itemType = SpinRewardItemType.Hint, itemValue = 0, chance=5},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPack50, itemValue = 50, chance=45},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPackSmall, itemValue = 100, chance=35},
                new SpinRewardItemValue{itemType = SpinRewardItemType.CoinPackMedium, itemValue = 200, chance=15}
            };
        }

        // Every index used later (target, selection, reward) refers to this shuffled order.
        itemValues.Shuffle();
    }

    void GenerateItems()
    {
        items = new List<SmallSpinRewardItem>();

        for (int i = 0; i < itemValues.Count; ++i)
        {
            var itemValue = itemValues[i];

            var item = Instantiate(itemPrefab, contentTransform);
            // The items sit 235 units apart: i = 0..3 gives x = -350, -115, 120, 355.
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(-350 + i * 235, 0);
            item.SetItemValue(itemValue);

            items.Add(item);
        }
    }

    void SelectItem(int index)
    {
        // The modulo wraps the highlight around, so stepping past the last item returns to index
        // 0.
        selectedItemIndex = index % items.Count;

        for (int i = 0; i < items.Count; ++i)
        {
            items[i].SetHilightShowing(i == selectedItemIndex);
        }
    }

    void SpinToItem(int index)
    {
        // Resetting the count and duration makes every spin restart from the fast pace.
        switchCount = 0;
        switchDuration = 0.1f;

        spinTargetIndex = index;
        isSpinning = true;
    }

    void OnSpinStopped()
    {
        items[selectedItemIndex].SetSelected();

        // Scheduled on real time because Time.timeScale is 0 while the dialog is open.
        Timer.ScheduleRealtime(0.5f, GetReward, this);
    }

    // Get the index of small coins
    int GetCoinIndex()
    {
        for (int i = 0; i < itemValues.Count; ++i)
        {
            if (itemValues[i].itemType == SpinRewardItemType.CoinPackSmall)
            {
                return i;
            }
        }

        // Falls back to index 0 when there is no small coin pack.
        return 0;
    }

    void Spin()
    {
        spinButton.gameObject.SetActive(false);

        int targetItemIndex = 0;
        float totalChance = 0;
        foreach (var itemValue in itemValues)
        {
            totalChance += itemValue.chance;
        }
        // Weighted pick: with weights 20, 40, 30, 10 and a roll of 65, the loop subtracts 20
        // (leaving 45) and 40 (leaving 5), then 5 < 30 selects index 2. If no slot matches, index
        // 0 is kept.
        float randomSpinNumber = Random.Range(0, totalChance);
        for (int i = 0; i < itemValues.Count; ++i)
        {
            SpinRewardItemValue item = itemValues[i];
            if (randomSpinNumber < item.chance)
            {
                targetItemIndex = i;
                break;
            }
            else
            {
                randomSpinNumber -= item.chance;
            }
        }

        ++spinTimes;

        SpinToItem(targetItemIndex);
    }

    public void OnSpinClicked()
    {
    }

    private void GetReward()
    {
        var itemValue = itemValues[selectedItemIndex];
        // The won entry's weight is set to 0 and stored back in the list, so a later draw over
        // this list cannot land on it.
        itemValue.chance = 0;
        itemValues[selectedItemIndex] = itemValue;

        switch (itemValue.itemType)
        {
            case SpinRewardItemType.CoinPack50:
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog",
                    new GiftRemindDialogContext(GiftType.Coin_50, itemValue.itemValue, true, null));
                break;
            case SpinRewardItemType.CoinPackSmall:
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog",
                    new GiftRemindDialogContext(GiftType.Coin_100, itemValue.itemValue, true, null));
                break;
            case SpinRewardItemType.CoinPackMedium:
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog",
                    new GiftRemindDialogContext(GiftType.Coin_200, itemValue.itemValue, true, null));
                break;
            case SpinRewardItemType.Hint:
                UserBehaviour.Instance.RecordFloatHintShow(true);
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog",
                    new GiftRemindDialogContext(GiftType.Hint, 0, true, null));
                break;
        }
    }

    void OnCloseDialog(AppEvent evt)
    {
        Close();
    }
}
