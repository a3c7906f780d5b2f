/*
 * Scene transitions built from a persistent overlay prefab that holds a RawImage. One path is a
 * black cross-fade; the others show a screenshot of the current frame over the new scene, which
 * then slides away or fades out. Each path instantiates the prefab, keeps it across the load with
 * DontDestroyOnLoad, and destroys it when its tween ends. Instance is whichever helper ran Awake
 * last.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionHelper : MonoBehaviour {
    public static TransitionHelper Instance {
        get {
            return instance;
        }
    }
    public static float PageTransitionDuration {
        get {
            return 0.3f;
        }
    }
    public GameObject transitionPrefab;

    static TransitionHelper instance = null;

    void Awake() {
        instance = this;
    }

    public Texture2D GetScreenshot() {
        // Reads the current render target, so callers wait for WaitForEndOfFrame first to capture
        // the finished frame.
        Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        screenshot.Apply();
        return screenshot;
    }

    public void DoRefresh(string sceneName, bool forward = true) {
        StartCoroutine(GetScreenshotAndRefresh(sceneName, forward));
    }
    public void CrossFadeRefresh(string sceneName) {
        var transitionObject = Instantiate(transitionPrefab);
        transitionObject.name = "InternalTransitionObject";
        DontDestroyOnLoad(transitionObject);
        var rawImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        // Starts as transparent black and becomes opaque over 0.3 s before the load begins, hiding
        // the old scene.
        rawImage.color = new Color(0, 0, 0, 0);
        rawImage.DOFade(1, PageTransitionDuration).OnComplete(() => {
            var operation = SceneManager.LoadSceneAsync(sceneName);
            StartCoroutine(FadeOut(transitionObject, rawImage, operation));
        }).SetUpdate(true);
        // Runs immediately while the fade is still going; the fades use unscaled time, so a paused
        // timescale does not stall them.
        Time.timeScale = 1;
    }

    IEnumerator FadeOut(GameObject transitionObject, RawImage rawImage, AsyncOperation operation) {
        // A null operation skips the wait and fades out at once.
        while (operation != null && !operation.isDone) {
            yield return null;
        }
        rawImage.DOFade(0, PageTransitionDuration).OnComplete(() => {
            Destroy(transitionObject);
        }).SetUpdate(true);
    }

    IEnumerator GetScreenshotAndRefresh(string sceneName, bool forward) {
        yield return new WaitForEndOfFrame();
        var texture = GetScreenshot();
        SceneManager.LoadScene(sceneName);
        var transitionObject = Instantiate(transitionPrefab);
        DontDestroyOnLoad(transitionObject);
        var rawImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        rawImage.texture = texture;
        // Scales a 960-pixel shift from a 1080-wide layout: on a 540-pixel-wide screen the image
        // slides 480 to the left.
        float distance = -960f * Screen.width / 1080f;
        float rotation = 30;

        rawImage.transform.DOMoveX(distance, 0.5f);
        rawImage.transform.DORotate(new Vector3(0, 0, rotation), 0.5f).OnComplete(() => {
            Destroy(transitionObject);
        });
    }

    public void DoTransition(string sceneName, bool forward = true) {
        SoundHelper.SceneTransition();
        CrossFadeRefresh(sceneName);
    }

    /// <summary>
    /// Callers start this with StartCoroutine. The screenshot covers the screen until the load is
    /// done, then fades out over 0.3 s.
    /// </summary>
    public IEnumerator GetScreenshotAndGo(string sceneName, bool forward) {
        yield return new WaitForEndOfFrame();
        var texture = GetScreenshot();
        var operation = SceneManager.LoadSceneAsync(sceneName);
        var transitionObject = Instantiate(transitionPrefab);
        transitionObject.name = "InternalTransitionObject";
        DontDestroyOnLoad(transitionObject);
        var rawImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        rawImage.texture = texture;
        StartCoroutine(FadeOut(transitionObject, rawImage, operation));
    }

    public bool IsTransitionAnimating() {
        // Finds only overlays given this name by CrossFadeRefresh and GetScreenshotAndGo;
        // DoRefresh leaves the clone's default name.
        GameObject transitionObject = GameObject.Find("InternalTransitionObject");
        return transitionObject != null;
    }
}
