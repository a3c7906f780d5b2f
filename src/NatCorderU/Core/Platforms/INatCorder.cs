namespace NatCorderU.Core.Platforms {

    /// <summary>
    /// Output comes back through VideoCallback as a path string, not as a return value, since
    /// StopRecording returns nothing. The audio source passed to StartRecording is IDisposable.
    /// </summary>
    public interface INatCorder {
        /// <summary>
        /// Is recording?
        /// </summary> 
        bool IsRecording { get; }
        /// <summary>
        /// Start recording
        /// </summary> 
        void StartRecording (Configuration configuration, VideoCallback videoCallback, IAudioSource audioSource);
        /// <summary>
        /// Stop recording
        /// </summary> 
        void StopRecording ();
        /// <summary>
        /// Acquire a frame
        /// </summary> 
        Frame AcquireFrame ();
        /// <summary>
        /// Commit a frame
        /// </summary> 
        /// <param name="frame">Frame</param>
        void CommitFrame (Frame frame);
        /// <summary>
        /// Commit a sample buffer
        /// </summary> 
        void CommitSamples (float[] sampleBuffer, long timestamp);
    }
}
