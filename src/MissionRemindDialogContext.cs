/*
 * Carries an ink-limit number and an optional close callback into a mission reminder dialog; the
 * base context is given null.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class MissionRemindDialogContext : DialogContext
{
    public MissionRemindDialogContext(int limitedNum) : base(null){
        this.limitedNum = limitedNum;
    }

    public MissionRemindDialogContext(int limitedNum, Action actionClose) : base(null)
    {
        this.limitedNum = limitedNum;
        ActionClose = actionClose;
    }

    public int limitedNum { get; protected set; }
    public Action ActionClose {
        get; protected set;
    }
}
