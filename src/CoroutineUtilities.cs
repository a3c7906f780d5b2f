/*
 * Provides a coroutine that waits for a delay measured in real seconds since startup, so the wait
 * keeps counting whatever Time.timeScale is.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions; // Needed for Regex
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoroutineUtilities
{
    public static IEnumerator WaitForRealTime( float delay)
    {
        while(true) 
        { 
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            // Yields one frame at a time until the deadline. A delay of zero or less ends without
            // yielding.
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break; 
        }

    }
}
