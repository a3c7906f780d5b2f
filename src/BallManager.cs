/*
 * Keeps the player's ball choice in CPlayerPrefs: a permanent selection, a purchase flag per ball
 * type, and a gift ball that overrides the selection until its end timestamp passes. GetBallInfos
 * joins the costs with the purchase flags for the shop, and SelectBall writes the choice and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class BallManager : MonoSingleton<BallManager>
{
    private const string PREF_KEY_SELECTED_BALL = "selected_ball";
    private const string PREF_KEY_PAID_BALL_ = "paid_ball_";
    private const string PREF_KEY_GIFT_BALL = "gift_ball";
    private const string PREF_KEY_GIFT_BALL_END_TIME = "gift_ball_end_time";
    private const int GIFT_BALL_SECONDS = 24 * 60 * 60;

    // 商店出售的球和价格（Default 免费）
    private static readonly int[] ballCosts = { 0, 0, 300, 300, 500, 1000, 1000 };

    public BallType CurrentBallType
    {
        get
        {
            // A gift chosen at time 1000 gets the end time 87400 and wins until then; with no end
            // time stored, the default 0 applies and the selection is read.
            if (TimeUtil.GetCurentUnixTimeStamp() < CPlayerPrefs.GetInt(PREF_KEY_GIFT_BALL_END_TIME, 0))
            {
                return (BallType)CPlayerPrefs.GetInt(PREF_KEY_GIFT_BALL, (int)BallType.Default);
            }
            return (BallType)CPlayerPrefs.GetInt(PREF_KEY_SELECTED_BALL, (int)BallType.Default);
        }
    }

    public List<BallInfo> GetBallInfos()
    {
        List<BallInfo> infos = new List<BallInfo>();
        for (BallType type = BallType.Default; type <= BallType.Ice; type++)
        {
            infos.Add(new BallInfo { Type = type, CostCoin = ballCosts[(int)type], IsPaid = IsPaidForBall(type) });
        }
        return infos;
    }

    private bool IsPaidForBall(BallType type)
    {
        // Default counts as bought without a stored flag; every other type uses a key made of the
        // prefix and the type name.
        return type == BallType.Default || CPlayerPrefs.GetBool(PREF_KEY_PAID_BALL_ + type, false);
    }

    public void PaidForBall(BallType type)
    {
        CPlayerPrefs.SetBool(PREF_KEY_PAID_BALL_ + type, true);
    }

    // temporary: 礼物球，24小时内有效
    public void SelectBall(BallType type, bool temporary)
    {
        if (temporary)
        {
            CPlayerPrefs.SetInt(PREF_KEY_GIFT_BALL, (int)type);
            CPlayerPrefs.SetInt(PREF_KEY_GIFT_BALL_END_TIME, TimeUtil.GetCurentUnixTimeStamp() + GIFT_BALL_SECONDS);
        }
        else
        {
            CPlayerPrefs.SetInt(PREF_KEY_SELECTED_BALL, (int)type);
            // Zeroing the end time ends any running gift, so the new selection shows at once.
            CPlayerPrefs.SetInt(PREF_KEY_GIFT_BALL_END_TIME, 0);
        }
        CPlayerPrefs.Save();
    }

    // 通知送的礼物球：随机一个商店里的球
    public BallType GetRandomBallType()
    {
        // The int Random.Range excludes its upper bound, hence the +1 that lets Ice be picked; the
        // range starts at Football.
        return (BallType)Random.Range((int)BallType.Football, (int)BallType.Ice + 1);
    }

    public Sprite GetBallSprite(BallType type)
    {
        return Resources.Load<Sprite>("Images/Balls/ball_" + type.ToString().ToLower());
    }

    // 带特效的球（Fire、Ice）才有特效预制体
    public GameObject GetBallEffectPrefab(BallType type, Transform parent)
    {
        // Only Fire and Ice have an effect prefab; a missing resource also returns null, and
        // otherwise a copy is made under parent.
        if (type != BallType.Fire && type != BallType.Ice)
        {
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>("Prefabs/BallEffect_" + type);
        return prefab != null ? Instantiate(prefab, parent) : null;
    }
}
