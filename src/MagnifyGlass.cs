/*
 * Shows a magnifier that the show_magnify and hide_magnify events toggle. Each frame while it is
 * shown, the extra camera is put on the world point under the mouse, the border is placed 3 units
 * above it, and the camera's pixelRect is set to the screen square behind the border, so the
 * zoomed view appears inside the frame. InitMagnifyCamera runs first at Start, fixing that
 * square's pixel size and the zoom.
 */
using System;
using UnityEngine;

public class MagnifyGlass : MonoBehaviour
{
    private bool mShowing = false;
    public Camera magnifyCamera;
    public GameObject magnifyBorders;
    public GameObject parent;
    private float magnifySize;
    private Vector3 mousePos;

    void Start()
    {
        InitMagnifyCamera();
        Reg.EventDispatcher.AddEventListener<AppEvent>("show_magnify", ShowMagnify);
        Reg.EventDispatcher.AddEventListener<AppEvent>("hide_magnify", HideMagnify);
    }

    void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("show_magnify", ShowMagnify);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("hide_magnify", HideMagnify);
    }

    void ShowMagnify(AppEvent eve)
    {
        magnifyBorders.SetActive(true);
        magnifyCamera.gameObject.SetActive(true);
        mShowing = true;
    }

    void HideMagnify(AppEvent eve)
    {
        magnifyBorders.SetActive(false);
        magnifyCamera.gameObject.SetActive(false);
        mShowing = false;
    }

    void Update()
    {
        if(mShowing)
        {
            mousePos = GetWorldPosition(Input.mousePosition);
            magnifyCamera.transform.position = mousePos;
            // The border box spans its centre ±1.24 world units; corner1 is its lower-left screen
            // corner, and its size comes from magnifySize.
            Vector3 bPos = new Vector3(mousePos.x, mousePos.y + 3f, 0);
            magnifyBorders.transform.position = bPos;
            Vector3 corner1 = GetScreenPosition(new Vector3(bPos.x - 1.24f, bPos.y - 1.24f, 0f));
            magnifyCamera.pixelRect = new Rect(corner1.x,corner1.y, magnifySize, magnifySize);
            // parent is switched on here on every shown frame and is not switched off by
            // HideMagnify.
            parent.SetActive(true);
        }
    }

    void InitMagnifyCamera()
    {
        Vector3 bPos = magnifyBorders.transform.position;
        Vector3 corner1 = GetScreenPosition(new Vector3(bPos.x - 1.24f, bPos.y - 1.24f, 0f));
        Vector3 corner2 = GetScreenPosition(new Vector3(bPos.x + 1.24f, bPos.y + 1.24f, 0f));
        // Pixel width of the 2.48-unit border box, measured once from the border's starting
        // position and reused as both width and height of every later pixelRect.
        magnifySize = Math.Abs(corner2.x - corner1.x);
        if(Camera.main.orthographic)
        {
            magnifyCamera.orthographic = true;
            // One fifteenth of the main orthographic size gives a 15x zoom; the perspective branch
            // instead narrows the field of view to a tenth.
            magnifyCamera.orthographicSize = Camera.main.orthographicSize / 15f;
        }
        else
        {
            magnifyCamera.orthographic = false;
            magnifyCamera.fieldOfView = Camera.main.fieldOfView / 10f;
        }
    }

    public Vector3 GetWorldPosition(Vector3 screenPos)
    {
        Vector3 worldPos;
        if(Camera.main.orthographic)
        {
            worldPos = Camera.main.ScreenToWorldPoint(screenPos);
            // Overrides z with the main camera's, keeping the magnify camera at the same depth.
            worldPos.z = Camera.main.transform.position.z;
        }
        else
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Camera.main.transform.position.z));
            worldPos.x *= -1f;
            worldPos.y *= -1f;
        }
        return worldPos;
    }

    public Vector3 GetScreenPosition(Vector3 worldPos)
    {
        return Camera.main.WorldToScreenPoint(worldPos);
    }
}
