/// <summary>
/// Plays sound clips from the Sound folder through AudioManager: each effect method passes its path
/// to PlaySound, which plays only while GameOptions has sound on. Background music starts only when
/// music is on, but stopping it does not check the option, so a stop request always goes through.
/// </summary>
public static class SoundHelper
{
    public static void Button()
    {
        PlaySound("Sound/Button");
    }

    public static void Collect()
    {
        PlaySound("Sound/Collect");
    }

    public static void Hit()
    {
        PlaySound("Sound/Hit");
    }

    public static void SceneTransition()
    {
        PlaySound("Sound/SceneTransition");
    }

    public static void Spin()
    {
        PlaySound("Sound/Spin");
    }

    public static void SpinFinish()
    {
        PlaySound("Sound/SpinFinish");
    }

    public static void Upgrade()
    {
        PlaySound("Sound/Upgrade");
    }

    public static void StartBackground()
    {
        if (GameOptions.Instance.IsMusicOn)
        {
            AudioManager.Instance.PlayBackgroundMusic();
        }
    }

    public static void StopBackground()
    {
        AudioManager.Instance.StopBackgroundMusic();
    }

    private static void PlaySound(string path)
    {
        if (GameOptions.Instance.IsSoundOn)
        {
            AudioManager.Instance.PlaySound(path);
        }
    }
}
