/*
 * Animates a progress bar and an "n/total" text from 0 up to a target count. UpdateProgressInfo
 * caches the background width on its first call, shows either the star icon or the message, draws
 * 0, and schedules counting to start half a second later. Update then advances one step per 0.02
 * seconds of real time until the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarProgressSetter : MonoBehaviour
{
	[SerializeField] public Text progressText;

	[SerializeField] public Image progressFill;

	[SerializeField] public Image progressBg;

	[SerializeField] public Text messageText;

	[SerializeField] public Image starIcon;

	private RectTransform progressFillTransform;

	private int currentProgress = -1;

	private float totalLength;

	private int targetProgress;

	private int totalProgress;

	private float lastTime;

	private bool isInited = false;

	private void Awake()
	{
	}

	private void Update()
	{
		if (this.currentProgress == this.targetProgress)
		{
			return;
		}

		if (this.lastTime <= 0)
		{
			return;
		}

		// Using real time lets the count run whatever the time scale is. Adding a fixed 0.02 to
		// lastTime keeps the steps on a fixed schedule after a slow frame.
		var t = Time.realtimeSinceStartup - lastTime;
		if (t < 0.02f)
		{
			return;
		}

		this.lastTime += 0.02f;
		var nextProgress = this.currentProgress + 1;
		if (this.currentProgress > this.targetProgress)
		{
			nextProgress = this.targetProgress;
		}
		this.UpdateProgress(nextProgress);
	}

	public void UpdateProgressInfo(bool isShowStarIcon, int progress, int totalProgress)
	{
		if (!isInited)
		{
			totalLength = progressBg.GetComponent<RectTransform>().sizeDelta.x;
			this.progressFillTransform = this.progressFill.GetComponent<RectTransform>();
			this.isInited = true;
		}
		if (this.messageText != null)
		{
			this.messageText.gameObject.SetActive(!isShowStarIcon);
		}
		if (this.starIcon != null)
		{
			this.starIcon.gameObject.SetActive(isShowStarIcon);
		}
		this.targetProgress = progress;
		this.totalProgress = totalProgress;
		this.lastTime = Time.realtimeSinceStartup + 0.5f;
		this.UpdateProgress(0);
	}

	private void UpdateProgress(int progress)
	{
		var size = this.progressFillTransform.sizeDelta;
		// Dividing by the larger of total and progress caps the fill at full width; with a
		// background of 300, a total of 10 and progress 4, the fill is 120.
		size.x = totalLength * progress / System.Math.Max(totalProgress, progress);
		progressFillTransform.sizeDelta = size;
		this.progressText.text = string.Format("{0}/{1}", progress, totalProgress);
		this.currentProgress = progress;
	}
}
