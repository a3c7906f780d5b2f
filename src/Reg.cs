/*
 * Holds the game's global state in static fields: one EventDispatcher for named events,
 * UnityEvents and Actions for coin, language, record, boost and stage changes, flags noting how a
 * page was reached, folders under persistent data for images and videos, and the challenge run's
 * counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dispatch;
using UnityEngine;
using UnityEngine.Events;

public static class Reg
{
    /// <summary>
    /// The one dispatcher every component shares: AddCoinAnimation listens on it for
    /// close_add_coins_complete and dispatches add_coins_anim_end through it.
    /// </summary>
    public static EventDispatcher EventDispatcher = new EventDispatcher();

    public static UnityEvent OnCoinCountChanged = new UnityEvent();
    public static UnityEvent OnLanguageChanged = new UnityEvent();
    public static UnityEvent OnFBConnected = new UnityEvent();
    public static UnityStringEvent OnLoadRecordComplete = new UnityStringEvent();
    public static UnityBoolEvent OnUploadRecordComplete = new UnityBoolEvent();
    public static UnityEvent OnStarCountChanged = new UnityEvent();
    public static UnityIntEvent OnBoostTrigger = new UnityIntEvent();
    public static UnityEvent OnBoostCountDownTrigger = new UnityEvent();
    public static UnityEvent OnGuideDialogClose = new UnityEvent();
    public static UnityEvent OnRefreshUpgradeButton = new UnityEvent();
    public static UnityEvent OnStickGuideStop = new UnityEvent();
    public static UnityIntEvent OnStageStickmanChanged = new UnityIntEvent();
    // called both as OnHintCost() and OnHintCost.Invoke()
    public static Action OnHintCost = delegate { };
    /// <summary>
    /// Like OnHintCost, it starts as an empty delegate, so invoking it before anyone subscribes
    /// does nothing instead of throwing.
    /// </summary>
    public static Action OnShowFloatPig = delegate { };

    public static bool isFromHintNotify;
    public static bool isFromStickManNotify;
    public static bool isFromVideoCommentNotify;
    public static bool isFromSuperBundleNotify;
    public static bool isFromChallengeNotify;
    public static bool isFromRewardNotify;
    public static bool isRecordUserBehavior;
    public static bool isWin;
    public static bool isClickRetry;
    public static bool videoRecordStatus;
    public static bool isShowBoostGuide;
    public static bool isShowShopEntryInGamePage;
    public static bool isShowStickmanShowcaseDialog;
    public static StickUpgradeItem rareStickmanItem;

    /// <summary>
    /// These paths are fixed when Reg is first used, from persistentDataPath at that moment.
    /// </summary>
    public static string imgCachePath = Path.Combine(Application.persistentDataPath, "ImageCache");
    public static string imgSavedPath = Path.Combine(Application.persistentDataPath, "Screenshots");
    public static string passedImgSavedPath = Path.Combine(Application.persistentDataPath, "PassedScreenshots");
    public static string videoSavedPath = Path.Combine(Application.persistentDataPath, "Videos");

    // set by ResizeCamera: half the visible world size
    public static Vector2 ScreenSize;

    // challenge run: heads hit so far, and the obstacle difficulty of each slot of the current stage
    public static int HitHead;
    public static int HitHeadOffsetForTimeCalc;
    public static List<int> CurrentStageDifficulties;

    // the challenge stage for a number of heads hit (-1: the current count), one stage per 10 hits
    public static int CalculateStage(int hitHead)
    {
        // Integer division groups hits in tens: 0–9 hits give stage 1, and 25 hits give stage 3.
        // Any negative argument, not only -1, uses HitHead.
        return (hitHead < 0 ? HitHead : hitHead) / 10 + 1;
    }
}
