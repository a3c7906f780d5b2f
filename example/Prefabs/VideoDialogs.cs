/*
 * Builds the video player and guide video dialog prefabs; the shared step adds a RawImage to each
 * dialog's videoPlayer child. Inside this class, Screen names that step, not UnityEngine.Screen.
 */
using UnityEngine;
using UnityEngine.UI;

static class VideoDialogPrefabs
{
    // each video player draws into the RawImage beside it
    [Prefab("Dialogs/VideoPlayerDialog")]
    static GameObject VideoPlayerDialog() => Screen(Host.Spawn<VideoPlayerDialog>("VideoPlayerDialog"));

    [Prefab("Dialogs/GuideVideoDialog")]
    static GameObject GuideVideoDialog() => Screen(Host.Spawn<GuideVideoDialog>("GuideVideoDialog"));

    static GameObject Screen(Dialog dialog)
    {
        dialog.transform.Find("videoPlayer").gameObject.AddComponent<RawImage>();
        return dialog.gameObject;
    }
}
