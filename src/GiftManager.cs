/*
 * Decides level rewards and which ad and scratch-card prompts appear, all keyed on the display
 * level that GameRecord derives from CurrentLevel. A lazily created singleton fills its weighted
 * reward tables once in the constructor. Win-page gifts come from a fixed table on a first pass
 * below display level 30, from a fixed rule on levels ending in 7 from 30 on, and from a random
 * spin-or-coin roll otherwise. Scratch-card rewards are two weighted draws over copies of the
 * lucky and dream tables, with boosts filtered out when UserStrategy disables them and Stickman
 * forced on one level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GiftManager
{
    private static GiftManager instance = null;
    private List<ScratcherRewardItemValue> cashCardValues = new List<ScratcherRewardItemValue>();
    private List<ScratcherRewardItemValue> luckyCardValues = new List<ScratcherRewardItemValue>();
    private List<ScratcherRewardItemValue> dreamCardValues = new List<ScratcherRewardItemValue>();
    /// <summary>
    /// Fills the weighted tables once; every later draw works on a copy, so these lists keep their
    /// contents for the life of the singleton.
    /// </summary>
    private GiftManager()
    {
        GenerateCashCardValues();
        GenerateLuckyCardValues();
        GenerateDreamCardValues();
    }

    public static GiftManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GiftManager();
            }
            return instance;
        }
    }


    private void GenerateCashCardValues()
    {
        ///get ball/ink (15%)  
        cashCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Ball, chance = 15 });
        cashCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.InkColor, chance = 15 });
        /// try next time(20%)
        cashCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.None, chance = 20 });
        /// get coins(50%)
        cashCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Coin_50_200, chance = 50 });
    }

    /// <summary>
    /// Stickman has weight 0, and the draw in GetScatcherGiftType compares a non-negative roll
    /// against each weight, so it passes over Stickman; Stickman only appears where
    /// GetScatcherGiftTypeList forces it.
    /// </summary>
    private void GenerateLuckyCardValues()
    {
        luckyCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Stickman, chance = 0 });
        /// give 1 Boost1 soon(20%)
        luckyCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Boost1, chance = 20 });
        /// give 1 Boost2 soon(10%)
        luckyCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Boost2, chance = 10 });
        /// get coins(50%)
        luckyCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Coin_200_300, chance = 50 });
        /// get coins(20%)
        luckyCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Coin_300_500, chance = 20 });
    }


    /// <summary>
    /// Holds the same entries and weights as the lucky table; this is the table for the second
    /// scratch-card slot.
    /// </summary>
    private void GenerateDreamCardValues()
    {
        dreamCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Stickman, chance = 0 });
        /// give 1 Boost1 soon(20%)
        dreamCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Boost1, chance = 20 });
        /// give 1 Boost2 soon(10%)
        dreamCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Boost2, chance = 10 });
        /// get coins(50%)
        dreamCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Coin_200_300, chance = 50 });
        /// get coins(20%)
        dreamCardValues.Add(new ScratcherRewardItemValue { itemType = GiftType.Coin_300_500, chance = 20 });
    }

    public bool IsShowWinpageVideoButton()
    {
        int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);

        // True on display levels 5 and 9, and from 10 on whenever the last digit is 2, 4, 7 or 9,
        // e.g. 12, 14, 17, 19, 22; levels 10, 11 and 13 give false.
        return displayLevel == 5 || displayLevel == 9 || ((displayLevel >= 10 && (displayLevel % 10 == 2 || displayLevel % 10 == 4 || displayLevel % 10 == 7 || displayLevel % 10 == 9)));
    }

    public bool IsLoadDoubleAd()
    {
        int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);

        // Same rule as IsShowWinpageVideoButton, except that display level 5 is left out.
        return displayLevel == 9 || ((displayLevel >= 10 && (displayLevel % 10 == 2 || displayLevel % 10 == 4 || displayLevel % 10 == 7 || displayLevel % 10 == 9)));
    }

    public bool EnableSpinToBall()
    {
        // The display level must be above 14, so level 14 itself gives false.
        return GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) > 14;
    }

    //WIN PAGE
    public GiftType GetWinpageGiftType()
    {
        int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
        return GetNormalGiftType(displayLevel);
    }

    // CHALLENGE PAGE
    public GiftType GetChallengeGiftType()
    {
        // Range with integer arguments excludes the upper bound, so index is 0 or 1 and each spin
        // type has an even chance.
        int index = UnityEngine.Random.Range(0, 2);
        return index == 1 ? GiftType.Luncky_Spin : GiftType.Dream_Spin;
    }

    //SCRAPER CARD
    public bool IsShowScratchCard()
    {
        // When the stickman stage is hidden, no scratch card is shown at any level.
        if (PlatformUtils.IsHideStickmanStage()) return false;

        int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
        // if it's the special level, the gift should be certain
        if (displayLevel == 17 && GameRecord.CurrentLevel >= GameRecord.MaxPassedLevel)
            return true;

        // From 30 on, every level ending in 7 (37, 47 and so on) shows a card; 7, 27 and replays
        // of 17 do not.
        if (displayLevel >= 30 && displayLevel % 10 == 7)
            return true;

        return false;
    }

    private GiftType GetNormalGiftType(int displayLevel)
    {

        // The fixed table applies only below 30 and only when the current level is not behind the
        // furthest passed level, so replays of earlier levels go to the random branch. Listed
        // levels return from the switch; unlisted ones such as a first pass of 13 fall out of it
        // to the Coin_240 at the end.
        if (displayLevel < 30 && GameRecord.CurrentLevel >= GameRecord.MaxPassedLevel)
        {
            switch (displayLevel)
            {
                case 5:
                    // 1 reward box
                    return GiftType.SpinReward_Box;
                case 9:
                    //ad to spin
                    return GiftType.Coin_240;
                case 12:
                    // 1 spin
                    return GiftType.SpinReward;
                case 14:
                    //ad to spin
                    return GiftType.Coin_240;
                case 17:
                    // special deal
                    return PlatformUtils.IsHideStickmanStage() ? GiftType.NewUpgradeStickman : GiftType.TheUnlockItem;
                case 19:
                    //ad to spin
                    return GiftType.Coin_240;
                case 22:
                    // 1 reward box
                    return GiftType.SpinReward_Box;
                case 24:
                    //ad to spin
                    return GiftType.Coin_240;
                case 27:
                    // special deal
                    return PlatformUtils.IsHideStickmanStage() ? GiftType.NewUpgradeStickman : GiftType.TheUnlockItem;
                case 29:
                    // 1 spin
                    return GiftType.SpinReward;
            }
        }
        else if (displayLevel >= 30 && displayLevel % 10 == 7)
        {
            return PlatformUtils.IsHideStickmanStage() ? GiftType.NewUpgradeStickman : GiftType.TheUnlockItem;
        }
        else
        {
            // percent is 0 to 99. Values 0 to 59 (60%) give a spin, split evenly between the two
            // spin types, and the other 40% give Coin_240, so the percent < 100 test always holds.
            int percent = UnityEngine.Random.Range(0, 100);
            if (percent < 60)
            {
                return GetRandomSpinType();
            }
            else if (percent < 100)
            {
                return GiftType.Coin_240;
            }
        }

        return GiftType.Coin_240;
    }

    private GiftType GetRandomSpinType()
    {
        int index = UnityEngine.Random.Range(0, 2);
        return index == 1 ? GiftType.Luncky_Spin : GiftType.Dream_Spin;
    }

    /// <summary>
    /// Slot 0 is drawn from the lucky table and slot 1 from the dream table; both levels here are
    /// display levels, unlike IsShowScratchCard, which compares the raw CurrentLevel with
    /// MaxPassedLevel.
    /// </summary>
    public GiftType[] GetScatcherGiftTypeList()
    {
        GiftType[] list = new GiftType[2];
        List<GiftType> removeList = new List<GiftType>();
        int currentLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
        int maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);

        // Dropping both boosts removes 30 of the 100 weight, so the lucky draw then picks
        // Coin_200_300 with 50 and Coin_300_500 with 20 out of 70.
        if (UserStrategy.IsDisableRewardBoost())
        {
            removeList.Add(GiftType.Boost1);
            removeList.Add(GiftType.Boost2);
        }

        list[0] = GetScatcherGiftType(luckyCardValues, removeList);
        // Adding a drawn Stickman to removeList keeps the second card from repeating it.
        if (IsContainStickman(list[0]))
        {
            removeList.Add(list[0]);
        }
        //在第一次走到18关时，固定给stickman奖励
        if (currentLevel == 17 && maxPassedLevel <= 17)
        {
            list[1] = GiftType.Stickman;
        }
        else
        {
            list[1] = GetScatcherGiftType(dreamCardValues, removeList);
        }
        
        return list;
    }

    private bool IsContainStickman(GiftType giftType)
    {
        if (giftType == GiftType.Stickman)
        {
            return true;
        }
        return false;
    }

    private bool IsContainBallOrInk(GiftType giftType)
    {
        if (giftType == GiftType.Ball || giftType == GiftType.InkColor)
        {
            return true;
        }
        return false;
    }

    private bool IsContainBall(GiftType giftType)
    {
        if (giftType == GiftType.Ball)
        {
            return true;
        }
        return false;
    }

    private bool IsContainInk(GiftType giftType)
    {
        if (giftType == GiftType.InkColor)
        {
            return true;
        }
        return false;
    }

    //INDEX
    private GiftType GetScatcherGiftType(List<ScratcherRewardItemValue> list, List<GiftType> removeGiftTypeList)
    {
        // A null or empty table yields None.
        if (list == null || list.Count == 0)
        {
            return GiftType.None;
        }

        List<ScratcherRewardItemValue> copyList = new List<ScratcherRewardItemValue>(list);
        if (removeGiftTypeList != null && removeGiftTypeList.Count > 0)
        {
            List<ScratcherRewardItemValue> removeItemList = GetGiftTypeItems(copyList, removeGiftTypeList);
            if (removeItemList != null && removeItemList.Count >= 0)
            {
                foreach(ScratcherRewardItemValue scratcherRewardItemValue in removeItemList)
                {
                    copyList.Remove(scratcherRewardItemValue);
                }
            }
        }

        int sum = 0, result = 0;
        foreach (ScratcherRewardItemValue scratcherRewardItemValue in copyList)
        {
            sum += scratcherRewardItemValue.chance;
        }
        int randomNumber = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < copyList.Count; i++)
        {
            ScratcherRewardItemValue scratcherRewardItemValue = copyList[i];
            if(randomNumber < scratcherRewardItemValue.chance)
            {
                // result starts at 0, so if the loop finds no entry, the first remaining entry is
                // returned.
                result = i;
                break;
            }
            randomNumber -= scratcherRewardItemValue.chance;
        }

        return copyList[result].itemType;
    }

    /// <summary>
    /// Collects the entries whose itemType is listed in giftTypeList; with null or empty inputs it
    /// returns an empty list, not null.
    /// </summary>
    private List<ScratcherRewardItemValue> GetGiftTypeItems(List<ScratcherRewardItemValue> cardValues, List<GiftType> giftTypeList)
    {
        List<ScratcherRewardItemValue> list = new List<ScratcherRewardItemValue>();
        if(cardValues != null && cardValues.Count>0)
        {
            foreach(ScratcherRewardItemValue scratcherRewardItemValue in cardValues)
            {
                if(giftTypeList != null && giftTypeList.Contains(scratcherRewardItemValue.itemType))
                {
                    list.Add(scratcherRewardItemValue);
                }
            }
        }

        return list;
    }
}

/// <summary>
/// When called through an InkBottleInfo reference, GetPropItemType reports InkColor without reading
/// the inherited Type property.
/// </summary>
public class InkBottleInfo : PropItem
{
    public InkColorType ColorType { get; set; }//颜料的类型
    public InkBottleInfo()
    {
    }
    public PropItemType GetPropItemType()
    {
        return PropItemType.InkColor;
    }
}
