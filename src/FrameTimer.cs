/*
 * Fixed-step ticker: each frame it adds Time.deltaTime to elapsedTime, raises onFrameUpdated once
 * for each whole frameTime it contains, and then raises onTimeUpdated once with the raw delta.
 * Play, Stop, Pause, Resume and SetAliveTo only set the flags that Advance checks.
 */
using System;
using UnityEngine;
public class FrameTimer : MonoBehaviour
{
    private const float MinFrameTime = 0.01f;

    public Action<float> onFrameUpdated = null;
    public Action<float, float> onTimeUpdated = null;

    [SerializeField]
    protected bool isRunning = false;

    [SerializeField]
    protected bool isPaused = false;

    protected float elapsedTime = 0.0f;
    [SerializeField]
    protected float frameTime = 1.0f;

    protected bool isAlive = true;

    public bool IsRunning
    {
        get { return isRunning; }
    }

    public bool IsPaused
    { 
        get { return isPaused; }
    }

    public float FrameTime
    {
        get { return frameTime; }
    }

    protected virtual void OnDestroy()
    {
        this.onTimeUpdated = null;
        this.onFrameUpdated = null;
    }
     
    /// <summary>
    /// Takes effect on the next Advance; values below MinFrameTime are clamped there, not here.
    /// </summary>
    public void ChangeFrameTime(float frameTime)
    {
        this.frameTime = frameTime;
    }

    /// <summary>
    /// Clears leftover time so the first tick comes a full frameTime after Play, whereas Resume
    /// keeps the leftover.
    /// </summary>
    public void Play()
    {
        this.elapsedTime = 0.0f;
        this.isRunning = true;
        this.isPaused = false;
    }

    public void Stop()
    {
        this.isRunning = false;
        this.isPaused = false;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        isPaused = false;
    }

    public void SetAliveTo(bool isAlive)
    {
        this.isAlive = isAlive;
    }

    protected void Update()
    {
        this.Advance(Time.deltaTime);
    }
     
    protected virtual void Advance(float deltaTime)
    {
        if (!this.isAlive || !this.isRunning || this.isPaused || deltaTime <= 0.0f)
        {
            return;
        }
        this.elapsedTime += deltaTime;
        // The floor keeps the loop finite when frameTime is zero or negative.
        float ftime = UnityEngine.Mathf.Max(MinFrameTime, this.frameTime);
        // Example: frameTime 0.25 and elapsedTime 0.6 fire two ticks and leave 0.1 for the next
        // call.
        while (this.elapsedTime >= ftime)
        {
            this.elapsedTime -= ftime;
            this.OnFrameUpdated();
        }
        this.OnTimeUpdated(deltaTime);
    }


    protected virtual void OnFrameUpdated()
    {
        if (this.onFrameUpdated != null)
        {
            // Passes the unclamped frameTime, not the ftime used for stepping.
            this.onFrameUpdated(frameTime);
        }
    }

    protected virtual void OnTimeUpdated(float deltaTime)
    {
        if (this.onTimeUpdated != null)
        {
            this.onTimeUpdated(deltaTime, this.frameTime);
        }
    }
}
