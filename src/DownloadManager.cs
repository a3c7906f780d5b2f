/*
 * Downloads a file once into persistent data. GetLocalFile names the local copy by the URL's file
 * name, and DownloadFile answers at once if that copy exists, otherwise reports an event and
 * fetches it.
 */
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class DownloadManager
{
    static readonly HttpClient client = new HttpClient();

    public static string GetLocalFile(string url)
    {
        // Only the last segment of the URL's path is kept, so a path ending in /v/clip.mp4 maps to
        // clip.mp4, and two URLs with the same file name share one local file.
        return Path.Combine(Application.persistentDataPath, Path.GetFileName(new Uri(url).LocalPath));
    }

    // onCompleted(true) after a fresh download, (false) when the file was already on the device
    public void DownloadFile(string url, Action<bool> onCompleted)
    {
        string localFile = GetLocalFile(url);
        if (File.Exists(localFile)) {
            onCompleted(false);
            return;
        }

        PlatformUtils.ReportEvent(FloatVideoAd.CATE, FloatVideoAd.ACT_DOWNLOAD_VIDEO, string.Empty);

        // onCompleted is called only after a successful fetch and write; a failed request calls
        // nothing.
        client.GetByteArrayAsync(url).ContinueWith(task => {
            if (task.IsCompletedSuccessfully) {
                File.WriteAllBytes(localFile, task.Result);
                onCompleted(true);
            }
        });
    }
}
