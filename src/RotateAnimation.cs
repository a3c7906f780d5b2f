/*
 * Spins the object around its forward axis by speed degrees per second of real time until StopAnim
 * sets the cancel flag.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour
{
    public float speed = -75f;
    private float lastTime;
    private bool isCancled = false;
    // Use this for initialization
    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCancled)
        {
            return;
        }
        // Elapsed real time ignores Time.timeScale; 0.02 s at speed -75 turns the object -1.5
        // degrees this frame.
        float currentTime = Time.realtimeSinceStartup - lastTime;
        transform.Rotate(transform.forward * (currentTime * speed));
        lastTime = Time.realtimeSinceStartup;
    }

    public void StopAnim()
    {
        isCancled = true;
    }
}
