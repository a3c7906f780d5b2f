/*
 * Holds the video URL a dialog context passes to its dialog.
 */
using UnityEngine;

public class VideoPlayerContext : DialogContext
{
    public VideoPlayerContext(string videoURL) : base(null)
    {
        VideoURL = videoURL;
    }

    public string VideoURL { get; set; }
}
