/*
 * Keeps the sound, music and notification switches in one lazily created instance, loading them at
 * construction and writing each change through only when the value differs. Sound and music
 * persist in PlayerPrefs, both defaulting to on; notifications are read from and written to the
 * platform layer.
 */
using UnityEngine;

public class GameOptions{

	private static GameOptions instance=null;	
	public static GameOptions Instance{
		get{
			if (instance == null) {
				instance = new GameOptions();
			}
			return instance;
		}
	}

	private bool isSoundOn;
	public bool IsSoundOn {
		get{
			return isSoundOn;
		}
		set{
			if (this.isSoundOn != value) {
				this.isSoundOn = value;
				PlayerPrefs.SetInt("game_option_sound_on", isSoundOn ? 1 :0);
			}
		}
	}
	public void ToggleSound() {		
		IsSoundOn = !isSoundOn;
	}

	private bool isMusicOn;

	public bool IsMusicOn {
		get{
			return isMusicOn;
		}
		set{
			if (this.isMusicOn != value) {
				this.isMusicOn = value;
				PlayerPrefs.SetInt("game_option_music_on", isMusicOn ? 1 :0);
			}
		}
	}

	/// <summary>
	/// Only this toggle also starts or stops the background track; setting IsMusicOn directly does
	/// not.
	/// </summary>
	public void ToggleMusic() {
		IsMusicOn = !isMusicOn;
		if (IsMusicOn) {
			SoundHelper.StartBackground ();
		} else {
			SoundHelper.StopBackground ();
		}
	}

	private bool isNotificationOn;
	public bool IsNotificationOn {
		get{
			return isNotificationOn;
		}
		set{
			if (this.isNotificationOn != value) {
				this.isNotificationOn = value;
				PlatformUtils.SetIsNotificationOn(isNotificationOn);
			}
		}
	}

	private GameOptions() {
		isSoundOn = PlayerPrefs.GetInt ("game_option_sound_on", 1) == 1;
		isMusicOn = PlayerPrefs.GetInt ("game_option_music_on", 1) == 1;
		isNotificationOn = PlatformUtils.IsNotificationOn ();
	}

}
