// Stands in for UnityEngine.Video.VideoPlayer: prepares on the next frame, plays on unscaled time and
// reports the loop point when the video's length (frameCount / frameRate) has played; nothing is decoded.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public string url;
        public RenderTexture targetTexture { get; set; }
        public bool isLooping;
        public ulong frameCount = 300;
        public float frameRate = 30;
        public double time;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        bool preparing;

        public void Prepare() => preparing = !isPrepared;
        public void Play() { isPrepared = true; isPlaying = true; }
        public void Pause() => isPlaying = false;

        void Update()
        {
            if (preparing)
            {
                preparing = false;
                isPrepared = true;
                prepareCompleted?.Invoke(this);
            }
            else if (isPlaying)
            {
                time += Time.unscaledDeltaTime;
                if (time < frameCount / frameRate) return;
                time = 0;
                if (!isLooping) isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
