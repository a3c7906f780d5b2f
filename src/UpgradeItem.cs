/*
 * Plain data types for stick upgrades. UpgradeItem is for runtime use, and the serializable
 * classes give the layout of the upgrade config: a stage with its levels, plus upgrade items,
 * upgrade stickmen and unlockable stickmen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//升级颜料或者指示灯的 类型和Item的名称
public class UpgradeItem
{
    public StickUpgradeType UpgradeType { get; set; }
    //如Beaded, button
    public string Name { get; set; }
    //对应的下一个升级的index，值是升级item的ID
    public int NextItemLevel { get; set; }
    //解锁升级进度花费的金币
    public float UnlockCoins { get; set; }
    //解锁升级的游戏进度
    public int UnlockProgress { get; set; }
}

[Serializable]
public class StickUpgradeConfig
{
    public StickStageConfig stage_config;
    public StickUpgradeItem[] upgrade_items;
    public StickUpgradeItem[] upgrade_stickmen;
    public StickUpgradeItem[] unlock_stickmen;
}

[Serializable]
public class StickUpgradeItem
{
    public StickUpgradeType type;
    public int id;
    public int level;
    public bool is_rare;
    public int unlock_progress;
    public string name;
}

[Serializable]
public class StickStageConfig
{
    public string name;
    public StickStageLevel[] levels;
}
[Serializable]
public class StickStageLevel
{
    public string name;
    public int hearts;
    /// <summary>
    /// Excluded from serialization, so the config never supplies it.
    /// </summary>
    [NonSerialized]
    public int level; // 运行时添加，用于区分是否该升级

}
