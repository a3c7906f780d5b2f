/*
 * Drains a fill image over a set time and then calls a stored callback. StartAnim stores the
 * callback and, after a 0.2 delay, starts the timing that Update reads each frame. Both the
 * countdown's end and an outside call to StopAnim invoke the callback. The fill uses real time, so
 * it ignores Time.timeScale.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatHintProgressAnim : MonoBehaviour
{
    [SerializeField] private Image countDownImage;

    private bool countDownActive = false;
    /// <summary>
    /// Defaults to 6 s; call SetCountDownTime before the delayed start, because Update divides by
    /// this value on every frame.
    /// </summary>
    private float CountDownTime = 6f;
    private float startTime;
    private Sequence sequence;
    private Action callback;

    // Start is called before the first frame update
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        if (countDownActive)
        {
            var time = Time.realtimeSinceStartup - startTime;
            // For example, with 6 s and 1.5 s elapsed, the fill is (6 - 1.5) / 6 = 0.75.
            var fillAmount = (CountDownTime - time) / CountDownTime;
            if (fillAmount > 0)
            {
                countDownImage.fillAmount = fillAmount;
            }
            else
            {
                countDownImage.fillAmount = 0f;
                countDownActive = false;
                StopAnim();
            }
        }
    }

    public void SetCountDownTime(float time) {
        CountDownTime = time;
    }

    public void StopAnim()
    {
        if (callback != null) {
            callback();
        }
    }

    public void StartAnim(Action action)
    {
        callback = action;
        Timer.Schedule(0.2f, () => {
            startTime = Time.realtimeSinceStartup;
            countDownActive = true; 
        }, this);
    }
}
