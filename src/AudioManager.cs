/*
 * Wraps several serialized AudioSources behind one singleton. One-shot effects go through
 * soundEffect, looping background music through bgmAudioSource, and a chain of three stage songs
 * through stageSong, stageSong2 and stageSong3. The isPlayingStageSong flag is set by
 * PlayStageSong and cleared by StopStageSong, and it gates whether stageSong2 hands off to
 * stageSong3 when its clip ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoSingleton<AudioManager>
{
	[SerializeField]
	private AudioSource soundEffect;
	[SerializeField]
	private AudioSource bgmAudioSource;
	[SerializeField]
	private AudioSource stageSong;
	[SerializeField]
	private AudioSource stageSong2;
	[SerializeField]
	private AudioSource stageSong3;

	private AudioClip latestClip;
	private AudioClip spinClip;
	private bool isPlayingStageSong = false;

	public void PlaySound(string path)
	{
		PlaySound(path, 1f);
	}

	public void PlaySound(string path, float volume)
	{
		AudioClip clip = null;
		// Only the spin clip is cached after its first load; every other path goes through
		// Resources.Load on each call.
		if ("Sound/Spin".Equals(path))
		{
			if (spinClip == null)
			{
				spinClip = Resources.Load<AudioClip>(path);
			}
			clip = spinClip;
		}
		else
		{
			clip = Resources.Load<AudioClip>(path);
		}
		// The volume is applied to the AudioSource component on this object.
		GetComponent<AudioSource>().volume = volume;
		PlaySound(clip);
	}


	public void PlaySound(AudioClip clip)
	{
		latestClip = clip;
		soundEffect.PlayOneShot(clip);
	}

	public void StopSound()
	{
		soundEffect.Stop();
	}

	public void PauseSound()
	{
		soundEffect.Pause();
	}

	public void ResumeSound()
	{
		soundEffect.UnPause();
	}

	public void MuteSound(bool muted)
	{
		if (muted){
			// AudioListener.volume is global, so this silences every source in the scene, not just
			// the effects.
			AudioListener.volume = 0.0f;
		}
		else{
			AudioListener.volume = 1.0f;
		}
	}

	public void PlayBackgroundMusic()
	{
		if (bgmAudioSource != null && !bgmAudioSource.isPlaying)
		{
			bgmAudioSource.Play();
		}
	}

	public void StopBackgroundMusic()
	{
		if (bgmAudioSource != null)
		{
			bgmAudioSource.Stop();
		}
	}

	public void PlayStageSong()
	{
		isPlayingStageSong = true;
		if (stageSong2.isPlaying)
		{
			stageSong2.Stop();
		}
		if (stageSong3.isPlaying)
		{
			stageSong3.Stop();
		}

		if (stageSong != null && !stageSong.isPlaying)
		{
			stageSong.Play();
		}
	}


	public void PlayStageSong2()
	{
		// Song 2 is not restarted while song 2 or song 3 is already playing. The scheduled
		// callback starts song 3 after song 2's clip length only if isPlayingStageSong is still
		// true, which PlayStageSong must have set and StopStageSong clears.
		if (!stageSong2.isPlaying && !stageSong3.isPlaying)
		{
			if (stageSong.isPlaying)
			{
				stageSong.Stop();
			}
			stageSong2.Play();
			Timer.Schedule(stageSong2.clip.length, () =>
			{
				if (isPlayingStageSong)
				{
					PlayStageSong3();
				}
			}, this);
		}
	}

	public void PlayStageSong3()
	{
		if (stageSong3 != null && !stageSong3.isPlaying)
		{
			stageSong3.Play();
		}
	}


	public void StopStageSong()
	{
		if (stageSong && stageSong.isPlaying)
		{
			stageSong.Stop();
		}
		if (stageSong2 && stageSong2.isPlaying)
		{
			stageSong2.Stop();
		}
		if (stageSong3 && stageSong3.isPlaying)
		{
			stageSong3.Stop();
		}
		isPlayingStageSong = false;
	}
}
