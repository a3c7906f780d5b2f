using System;
using System.Collections;
using UnityEngine;

public static class Timer
{
    // runs action after delay seconds of game time, as a coroutine of owner (dropped with it)
    public static void Schedule(float delay, Action action, MonoBehaviour owner)
    {
        owner.StartCoroutine(Run(new WaitForSeconds(delay), action));
    }

    public static void ScheduleRealtime(float delay, Action action, MonoBehaviour owner)
    {
        owner.StartCoroutine(Run(new WaitForSecondsRealtime(delay), action));
    }

    private static IEnumerator Run(object wait, Action action)
    {
        yield return wait;
        action();
    }
}
