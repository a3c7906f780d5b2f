/*
 * Plays a guide video with background audio and closes by fading out. Start renders the player
 * into a texture the size of the screen, prepares the video and starts playback with the audio
 * once preparation completes. Reaching the end or pressing close leads to Close. Close fades the
 * background over 0.8 seconds, then closes the dialog and dispatches stage_guide_1_finished.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class GuideVideoDialog : Dialog
{
	[SerializeField] private CanvasGroup bgCanvasGroup;
	[SerializeField] private RectTransform bgTransform;
	[SerializeField] private VideoPlayer videoPlayer;
	[SerializeField] private AudioSource bgAudio;
	private static readonly float ShowAnimDuration = 0.25f;
	private float totalTime;
	private bool isClosing;

	private void Start()
	{
		// The texture matches the screen size at start, and OnDestroy releases it.
		videoPlayer.targetTexture = new RenderTexture(Screen.width, Screen.height, 16);
		videoPlayer.GetComponent<RawImage>().texture = videoPlayer.targetTexture;
		videoPlayer.prepareCompleted += OnVideoPrepared;
		videoPlayer.loopPointReached += OnEndReached;
		videoPlayer.Prepare();
	}

	private void OnDestroy()
	{
		videoPlayer.prepareCompleted -= OnVideoPrepared;
		videoPlayer.loopPointReached -= OnEndReached;
		videoPlayer.targetTexture.Release();
	}

	public override void Show()
	{
		base.Show();
	}

	private void OnVideoPrepared(VideoPlayer player)
	{
		ResumePlaying();
	}

	void OnEndReached(VideoPlayer player)
	{
		Close();
	}

	private void ResumePlaying()
	{
		videoPlayer.Play();
		bgAudio.Play();
	}

	private void PausePlaying()
	{
		videoPlayer.Pause();
		bgAudio.Pause();
	}

	public void OnCloseClicked()
	{
		Close();
	}

	public void OnPlayClicked()
	{
		if (videoPlayer.isPlaying)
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
		// Prevents a second fade when the video ends while a close is already running, or when
		// close is pressed twice.
		if (isClosing) return;
		isClosing = true;

		bgCanvasGroup.DOFade(0f, 0.8f).OnComplete(() =>
		{
			base.Close();
			Reg.EventDispatcher.DispatchEvent("stage_guide_1_finished");
		}).SetUpdate(true);
	}
}
