/*
 * Plays a video from the context URL full screen, with top and bottom control bars that a
 * background tap slides in and out. Start hides the controls, renders the player into a
 * screen-sized RenderTexture shown by a RawImage and begins preparing; OnVideoPrepared then
 * enables the slider and play button and starts playback, LateUpdate keeps the time label and
 * slider in step, and reaching the end closes the dialog with a fade and slide-down.
 */
using Dispatch;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerDialog : Dialog<VideoPlayerContext>
{

	[SerializeField]
	CanvasGroup bgCanvasGroup;
	[SerializeField]
	RectTransform bgTransform;


	[SerializeField]
	RectTransform topTransform;
	[SerializeField]
	RectTransform bottomTransform;

	[SerializeField]
	VideoPlayer videoPlayer;
	[SerializeField]
	Slider slider;
	[SerializeField]
	Button playButton;
	[SerializeField]
	Text timeText;

	[SerializeField]
	Button bigPlayButton;

	[SerializeField]
	GameObject loadingObject;

	[SerializeField]
	Sprite playSprite;
	[SerializeField]
	Sprite pauseSprite;

	float totalTime;

	bool isClosing;

	bool barsAreHidden;

	private static readonly float ShowAnimDuration = 0.25f;
	private static readonly float SwitchAnimDuration = 0.2f;



	void Start()
	{

		bigPlayButton.gameObject.SetActive(false);
		playButton.interactable = false;
		slider.interactable = false;

		HideBars(false);


		// Width and height follow the screen, with a 16-bit depth buffer; OnDestroy releases this
		// texture.
		this.videoPlayer.targetTexture = new RenderTexture(Screen.width, Screen.height, 16);
		this.videoPlayer.GetComponent<RawImage>().texture = this.videoPlayer.targetTexture;

		this.videoPlayer.url = this.dialogContext.VideoURL;
		this.videoPlayer.prepareCompleted += OnVideoPrepared;
		this.videoPlayer.loopPointReached += OnEndReached;
		this.videoPlayer.Prepare();
	}

	void OnDestroy()
	{
		this.videoPlayer.prepareCompleted -= OnVideoPrepared;
		this.videoPlayer.loopPointReached -= OnEndReached;
		this.videoPlayer.targetTexture.Release();
	}



	/// <summary>
	/// Only while playing: 75.4 seconds of 150 shows as 01:15 / 02:30, and the slider moves to the
	/// player's time.
	/// </summary>
	void LateUpdate()
	{
		if (this.videoPlayer.isPlaying)
		{

			int curValue = (int)this.videoPlayer.time;
			int totalValue = (int)this.totalTime;
			this.timeText.text = string.Format("{0:D2}:{1:D2} / {2:D2}:{3:D2}", curValue / 60, curValue % 60, totalValue / 60, totalValue % 60);

			this.slider.value = (float)this.videoPlayer.time;
		}
	}


	//Animation Interface

	public override void Show()
	{
		base.Show();

		bgCanvasGroup.alpha = 0;
		bgCanvasGroup.DOFade(1, ShowAnimDuration);

		bgTransform.anchoredPosition = new Vector2(0, -Screen.height);
		bgTransform.DOAnchorPosY(0, ShowAnimDuration);


	}


	void OnVideoPrepared(UnityEngine.Video.VideoPlayer player)
	{

		Destroy(loadingObject);
		loadingObject = null;



		// Length in seconds, e.g. 900 frames at 30 fps gives 30; it sets the slider range, so
		// slider values are seconds too.
		this.totalTime = videoPlayer.frameCount / videoPlayer.frameRate;
		this.slider.maxValue = totalTime;
		slider.interactable = true;
		playButton.interactable = true;

		ResumePlaying();
	}

	void OnEndReached(UnityEngine.Video.VideoPlayer player)
	{
		Close();
	}



	void ResumePlaying()
	{
		videoPlayer.Play();
		playButton.image.sprite = pauseSprite;
		bigPlayButton.gameObject.SetActive(false);
	}

	void PausePlaying()
	{
		videoPlayer.Pause();
		playButton.image.sprite = playSprite;
		bigPlayButton.gameObject.SetActive(true);
	}


	//Click Event

	public void OnSliderValueChanged()
	{
		// Seeking before preparation is ignored; afterwards the slider value is used directly as
		// the playback time in seconds.
		if (!videoPlayer.isPrepared)
		{
			return;
		}
		videoPlayer.time = slider.value;
	}

	public void OnBackgroundClicked()
	{
		if (barsAreHidden)
		{
			ShowBars(true);
		}
		else
		{
			HideBars(true);
		}
	}

	public void OnCloseClicked()
	{

		Close();
	}

	public void OnPlayClicked()
	{
		if (this.videoPlayer.isPlaying)
		{
			PausePlaying();
		}
		else
		{
			ResumePlaying();
		}


	}

	public override void Close()
	{
		// Repeat calls while the exit animation runs are ignored; base.Close runs only when the
		// slide-down finishes.
		if (this.isClosing)
		{
			return;
		}
		this.isClosing = true;


		bgCanvasGroup.DOFade(0, ShowAnimDuration);
		bgTransform.DOAnchorPosY(-Screen.height, ShowAnimDuration).OnComplete
		(
			() =>
			{
				base.Close();
			}
		);
	}


	void HideBars(bool animated)
	{


		this.barsAreHidden = true;


		// Bars move 260 units off-screen, top up and bottom down; when not animated, a duration of
		// 0 is used, as in Start.
		this.topTransform.DOAnchorPosY(260f, animated ? SwitchAnimDuration : 0);
		this.bottomTransform.DOAnchorPosY(-260f, animated ? SwitchAnimDuration : 0);

	}

	void ShowBars(bool animated)
	{
		this.barsAreHidden = false;

		this.topTransform.DOAnchorPosY(0, animated ? SwitchAnimDuration : 0);
		this.bottomTransform.DOAnchorPosY(0, animated ? SwitchAnimDuration : 0);

	}

}
