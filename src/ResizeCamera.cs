/*
 * Sets the orthographic size so the visible width matches a 9:16 reference at any aspect ratio,
 * then stores the half-width and half-height in Reg.ScreenSize.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ResizeCamera : MonoBehaviour
{
    private Camera myCamera;

    void Awake()
    {
        myCamera = GetComponent<Camera>();
        float targetAspect = 0.5625f;
        float currentAspect = (float)Screen.width / (float)Screen.height;
        // For example, a 0.5 aspect screen gives a size of 10.8, which keeps the half-width at
        // 5.4.
        myCamera.orthographicSize = (targetAspect / currentAspect) * 9.6f;
        Reg.ScreenSize = new Vector2(myCamera.orthographicSize * currentAspect, myCamera.orthographicSize);
    }
}
