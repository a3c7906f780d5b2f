// Stands in for UnityEngine.AudioSource and AudioListener: playback state only, nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Stays true until Stop or Pause, whereas Unity clears it when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        bool paused;
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) Play(); }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
