/*
 * Plays a one-time reveal over a level: a star-shaped opening grows over a target object, then the
 * mask hides itself. SetupMask looks for a target child, instantiates the LevelSceneMask prefab
 * under the given parent and passes it the target and an optional hint-button mask from the level
 * UI. SetTargetTransform stores both and hides the hint mask. The next FixedUpdate builds the
 * tween in StartAnim, which then clears the target so later physics steps return early. When the
 * sequence completes, the mask object is deactivated and the hint mask is shown again.
 */
using DG.Tweening;
using UnityEngine;

public class LevelSceneMaskAnim : MonoBehaviour
{
    private Transform starMask;
    private Transform maskForeground;
    private Transform targetTransform;
    private Transform navBarHintMask;

    public static void SetupMask(Transform parentTransform, GameObject levelObj, GameObject levelUI)
    {
        // Direct children are tried in order: "Target", "Target(Clone)", "Stickman", "Portal". The
        // first match wins, and if none exists no mask is created.
        Transform target = levelObj.transform.Find("Target");
        if (target == null)
        {
            target = levelObj.transform.Find("Target(Clone)");
        }
        if (target == null)
        {
            target = levelObj.transform.Find("Stickman");
        }
        if (target == null)
        {
            target = levelObj.transform.Find("Portal");
        }
        if (target != null)
        {
            var maskPrefab = Resources.Load<GameObject>("Prefabs/LevelSceneMask");
            if(maskPrefab != null)
            {
                GameObject levelMask = GameObject.Instantiate(maskPrefab, parentTransform);
                if (levelMask != null)
                {
                    // With no level UI, no hint mask is passed, so none is hidden or later
                    // re-shown.
                    var buttonMask = levelUI == null ? null : levelUI.transform.Find("NavBar/HintButton/ShadowMask");
                    levelMask.GetComponent<LevelSceneMaskAnim>().SetTargetTransform(target,buttonMask);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        StartAnim();
    }

    private void StartAnim()
    {
        if (targetTransform == null)
            return;
        starMask = transform.Find ("StarMask");
        maskForeground = transform.Find ("MaskForeground");
        starMask.position = (targetTransform.position);
        if (starMask != null)
        {
            float endScale;
            // These are the orthographic camera's world-space height and width; with
            // orthographicSize 5 on a 1920x1080 screen they are 10 and about 17.78.
            float cameraHeight = Camera.main.orthographicSize * 2;
            float cameraWidth = cameraHeight / Screen.height * Screen.width;

            // In portrait the final scale is 2/5 of the camera height (10 gives 4); in landscape
            // it is half the camera width (17.78 gives about 8.89).
            if (Screen.height > Screen.width)
            {
                endScale = cameraHeight / 5f * 2;
            }
            else
            {
                endScale = cameraWidth / 4f * 2;
            }
            Sequence sumSequence = DOTween.Sequence ();
			// Uses unscaled time, so the reveal still plays when Time.timeScale is 0.
			sumSequence.SetUpdate (true);
            sumSequence.AppendInterval(0.1f);
            sumSequence.Append(starMask.DOScale(endScale, 1f).SetEase(Ease.InOutCirc));
            sumSequence.Append(maskForeground.GetComponent<SpriteRenderer>().DOFade(0.1f, 0.15f).SetEase(Ease.InOutCirc));
            sumSequence.OnComplete(() =>
            {
                transform.gameObject.SetActive(false);
                if (navBarHintMask != null)
                {
                    navBarHintMask.gameObject.SetActive(true);
                }
            });
        }
        // Clearing the target makes every later FixedUpdate return early, so one sequence is built
        // per SetTargetTransform call.
        targetTransform = null;
    }

    public void SetTargetTransform(Transform target,Transform hintMask)
    {
        targetTransform = target;
        navBarHintMask = hintMask;
        if(navBarHintMask!=null)
        {
            navBarHintMask.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// After a 1 s timer, slides the star mask to x = 10 over 1 s, snaps it back to x = 0 and calls
    /// itself again, repeating without end.
    /// </summary>
    private void TestAnim()
    {
        Timer.Schedule(1f, ()=>{
            starMask.DOMoveX(10f, 1f).SetEase(Ease.InOutCirc).OnComplete(() => {
				starMask.DOMoveX(0f, 0f);
                TestAnim();
            });
        }, this);
    }

}
