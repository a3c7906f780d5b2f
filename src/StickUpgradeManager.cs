/*
 * Runs the stage's two upgrade tracks, items and stickmen, from a JSON config in Resources and
 * purchase counts stored in CPlayerPrefs. Each track is one counter: every five purchases move to
 * the next entry of its list, so the counter alone gives the current entry, its cost, the progress
 * bar and the owned count. Guide sessions make a run of purchases free through free-until marks
 * that live only in memory. It also stores the chosen stickman and the unlocked special stickmen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StickUpgradeManager : MonoSingleton<StickUpgradeManager>
{
    // 每买够几次升一级（出新道具/新小人）
    const int UPGRADE_STEPS = 5;

    StickUpgradeConfig config;
    // 引导中这次数之前的购买免费
    int itemFreeUntil;
    int stickFreeUntil;
    // 最近取出的道具项和小人项：引导开始前按钮已取的这一项也免费
    UpgradeItem[] lastItems = new UpgradeItem[2];

    StickUpgradeConfig Config
    {
        get
        {
            if (config == null)
            {
                // Levels are numbered by array position from 1 upward, overwriting any level in
                // the JSON, so GetStageLevelInfo(n) can index n - 1.
                config = JsonUtility.FromJson<StickUpgradeConfig>(Resources.Load<TextAsset>("stick_upgrade").text);
                for (int i = 0; i < config.stage_config.levels.Length; i++)
                {
                    config.stage_config.levels[i].level = i + 1;
                }
            }
            return config;
        }
    }

    public static string GetUpgradeItemName(StickUpgradeType type)
    {
        return type.ToString();
    }

    public static string GetUpgradeEventName(StickUpgradeType type)
    {
        // Stereo, Light and Dancer have their own event names; every other type, Stickman
        // included, falls back to the stickman one.
        switch (type)
        {
            case StickUpgradeType.Stereo: return EventName.STAGE_LEVEL_UP_HIFI;
            case StickUpgradeType.Light: return EventName.STAGE_LEVEL_UP_LIGHT;
            case StickUpgradeType.Dancer: return EventName.STAGE_LEVEL_UP_DANCER;
            default: return EventName.STAGE_LEVEL_UP_STICKMAN;
        }
    }

    // 小人和舞者在小人升级按钮上，其余在道具升级按钮上
    static bool IsStick(StickUpgradeType type)
    {
        return type == StickUpgradeType.Stickman || type == StickUpgradeType.Dancer;
    }

    StickUpgradeItem[] Items(bool stick)
    {
        return stick ? Config.upgrade_stickmen : Config.upgrade_items;
    }

    string LevelKey(bool stick)
    {
        return stick ? PrefKeys.PREF_KEY_STAGE_STICKMAN_LEVEL : PrefKeys.PREF_KEY_STAGE_ITEM_LEVEL;
    }

    // 购买次数；小人表第一项是初始小人，一开始就有
    int Purchases(bool stick)
    {
        return CPlayerPrefs.GetInt(LevelKey(stick), 0);
    }

    int OwnedCount(bool stick)
    {
        // Full levels are purchases / 5, plus the starting stickman on the stickman track, capped
        // at the list length. 12 item purchases own 2 items, and 12 stickman purchases own 3
        // stickmen.
        return Mathf.Min(Items(stick).Length, Purchases(stick) / UPGRADE_STEPS + (stick ? 1 : 0));
    }

    StickUpgradeItem ItemAt(bool stick, int purchases)
    {
        // This is the entry being bought toward. With 6 purchases made, the item track targets
        // index 1 and the stickman track index 2, past the starting one. It is null once the list
        // runs out.
        int index = purchases / UPGRADE_STEPS + (stick ? 1 : 0);
        return index < Items(stick).Length ? Items(stick)[index] : null;
    }

    float Cost(bool stick, int purchases)
    {
        // Both marks start at 0, so outside a guide nothing is free.
        if (purchases < (stick ? stickFreeUntil : itemFreeUntil))
        {
            return 0;
        }
        // The price rises with purchases made: with 3 purchases made, an item costs 50 + 75 = 125
        // and a stickman 100 + 150 = 250.
        return stick ? 100 + 50 * purchases : 50 + 25 * purchases;
    }

    UpgradeItem GetUpgradeItem(bool stick)
    {
        int purchases = Purchases(stick);
        StickUpgradeItem it = ItemAt(stick, purchases);
        if (it == null)
        {
            return lastItems[stick ? 1 : 0] = null;
        }
        return lastItems[stick ? 1 : 0] = new UpgradeItem { UpgradeType = it.type, Name = it.name, NextItemLevel = it.level, UnlockCoins = Cost(stick, purchases), UnlockProgress = it.unlock_progress };
    }

    // 现有金币和关卡进度能连续买几次
    int GetUpgradeCount(bool stick)
    {
        int level = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
        float coins = GameRecord.CoinsVolume;
        int purchases = Purchases(stick);
        StickUpgradeItem it;
        // This simulates buying in a row on a copy of the coins. It stops at the end of the list,
        // at an entry above the player's displayed max level, or when coins fall short. With 200
        // coins and 3 item purchases made, 125 is paid and 75 remains, then 150 would be needed,
        // so the count is 1.
        while ((it = ItemAt(stick, purchases)) != null && level >= it.unlock_progress && coins >= Cost(stick, purchases))
        {
            coins -= Cost(stick, purchases);
            purchases++;
        }
        return purchases - Purchases(stick);
    }

    float GetUpgradeProgress(bool stick)
    {
        int purchases = Purchases(stick);
        // This is the share of the current five-purchase level already done: 7 purchases give 2 /
        // 5 = 0.4. It is 1 once the list is exhausted.
        return ItemAt(stick, purchases) == null ? 1f : purchases % UPGRADE_STEPS / (float)UPGRADE_STEPS;
    }

    public UpgradeItem GetCurrentUpgradeItem() { return GetUpgradeItem(false); }
    public UpgradeItem GetCurrentStickmanUpgradeItem() { return GetUpgradeItem(true); }
    public int GetItemUpgradeCount() { return GetUpgradeCount(false); }
    public int GetStickUpgradeCount() { return GetUpgradeCount(true); }
    public float GetItemUpgradeProgress() { return GetUpgradeProgress(false); }
    public float GetStickmanUpgradeProgress() { return GetUpgradeProgress(true); }
    public int GetTotalItemUpgradeLevel() { return Purchases(false); }
    public int GetTotalStickmanUpgradeLevel() { return Purchases(true); }

    public void StartItemUpgradeGuide(int count)
    {
        // The next count purchases from now cost 0, and GetUpgradeCount counts them as affordable.
        itemFreeUntil = Purchases(false) + count;
        if (lastItems[0] != null) lastItems[0].UnlockCoins = 0;
    }

    public void StartStickUpgradeGuide(int count)
    {
        stickFreeUntil = Purchases(true) + count;
        if (lastItems[1] != null) lastItems[1].UnlockCoins = 0;
    }

    // 买一次；够次数升级时返回true
    public bool UpgradeItem(StickUpgradeType type)
    {
        bool stick = IsStick(type);
        int purchases = Purchases(stick);
        // At the end of the list the counter is not raised.
        if (ItemAt(stick, purchases) == null)
        {
            return false;
        }
        CPlayerPrefs.SetInt(LevelKey(stick), ++purchases);
        CPlayerPrefs.Save();
        // True on every fifth purchase, when ItemAt moves to the next entry.
        return purchases % UPGRADE_STEPS == 0;
    }

    // 该类已拥有的最高等级，没有为0
    public int GetItemUpgradeLevel(StickUpgradeType type)
    {
        bool stick = IsStick(type);
        int level = 0;
        for (int i = 0; i < OwnedCount(stick); i++)
        {
            if (Items(stick)[i].type == type)
            {
                level = Mathf.Max(level, Items(stick)[i].level);
            }
        }
        return level;
    }

    public float GetHeartCountPerTap()
    {
        // Each purchase on either track adds half a heart: 3 item purchases and 1 stickman
        // purchase give 1 + 0.5 × 4 = 3.
        return 1f + 0.5f * (Purchases(false) + Purchases(true));
    }

    public int GetStageLevel()
    {
        return CPlayerPrefs.GetInt(PrefKeys.PREF_KEY_STAGE_LEVEL, 1);
    }

    public StickStageLevel[] GetStageLevels()
    {
        return Config.stage_config.levels;
    }

    public StickStageLevel GetStageLevelInfo(int level)
    {
        return GetStageLevels()[level - 1];
    }

    // 升级小人在前，解锁小人（VIP、稀有）在后
    public List<StickUpgradeItem> GetStickmanLevelItems()
    {
        List<StickUpgradeItem> items = new List<StickUpgradeItem>(Config.upgrade_stickmen);
        items.AddRange(Config.unlock_stickmen);
        return items;
    }

    public int GetCurrentStickmanUpgradeLevel()
    {
        return OwnedCount(true);
    }

    public int GetCurrentStickmanLevel()
    {
        // With no stored choice, this is the highest Stickman-type level owned.
        return CPlayerPrefs.GetInt(PrefKeys.PREF_KEY_STAGE_SELECTED_STICKMAN_LEVEL, GetItemUpgradeLevel(StickUpgradeType.Stickman));
    }

    public void SelectStickmanWithLevel(int level)
    {
        // An id of 0 marks a chosen upgrade stickman rather than an unlocked one.
        SelectStickman(level, 0);
    }

    public void SelectStickmanWithId(int id)
    {
        // The unlock entry's level is stored together with its id.
        SelectStickman(Array.Find(Config.unlock_stickmen, it => it.id == id).level, id);
    }

    void SelectStickman(int level, int id)
    {
        CPlayerPrefs.SetInt(PrefKeys.PREF_KEY_STAGE_SELECTED_STICKMAN_LEVEL, level);
        CPlayerPrefs.SetInt(PrefKeys.PREF_KEY_STAGE_SELECTED_STICKMAN_ID, id);
        CPlayerPrefs.Save();
    }

    public bool IsStickmanUnlocked(int id)
    {
        return CPlayerPrefs.GetBool(string.Format(PrefKeys.PREF_KEY_STAGE_UNLOCKED_STICKMAN_FORMAT_ID, id), false);
    }

    public void UnlockStickman(int id)
    {
        CPlayerPrefs.SetBool(string.Format(PrefKeys.PREF_KEY_STAGE_UNLOCKED_STICKMAN_FORMAT_ID, id), true);
        CPlayerPrefs.Save();
    }

    // 解锁小人中不稀有的那个是VIP小人
    public void UnlockVIPStickman()
    {
        UnlockStickman(Array.Find(Config.unlock_stickmen, it => !it.is_rare).id);
    }

    // 第一个稀有小人；includeUnlocked为false时只找还没解锁的，没有返回null
    public StickUpgradeItem GetRareStickmanItem(bool includeUnlocked)
    {
        return Array.Find(Config.unlock_stickmen, it => it.is_rare && (includeUnlocked || !IsStickmanUnlocked(it.id)));
    }

    public Sprite GetStickmanSprite(StickUpgradeItem item)
    {
        // Sprites are found by level alone, so an unlock stickman and an upgrade stickman with the
        // same level share art.
        return Resources.Load<Sprite>("Images/Stickman/stickman_" + item.level);
    }

    public Sprite GetStickmanShade(StickUpgradeItem item)
    {
        return Resources.Load<Sprite>("Images/Stickman/stickman_shade_" + item.level);
    }
}
