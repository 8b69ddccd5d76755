/*
 * Waits a number of real seconds by yielding one frame at a time until realtimeSinceStartup passes
 * the start time plus the delay, so Time.timeScale has no effect on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// some useful tools for pausing coroutines.
public static class CoroutineUtil
{
    
    
    
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        // A time of zero or less ends at once, without yielding.
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }    
    
}
