/*
 * Small random helpers built on UnityEngine.Random.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RandomUtil
{
    public static bool GetBool()
    {
        // Integer Range excludes its upper bound, so this picks 0 or 1 with equal chance.
        return Random.Range(0, 2) == 0;
    }

    //前面的位置依次放fixedValues,randomValues随机放到剩下的位置,其余不变
    public static void PutValues(List<int> list, int[] fixedValues, int[] randomValues)
    {
        List<int> free = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            if (i < fixedValues.Length)
            {
                list[i] = fixedValues[i];
            }
            else
            {
                free.Add(i);
            }
        }
        // For example, with a list of 5, fixed {7, 8} and random {1, 2}, slots 0 and 1 become 7
        // and 8, two of slots 2 to 4 get 1 and 2, and the last keeps its value. There must be at
        // least as many free slots as random values.
        foreach (int value in randomValues)
        {
            int k = Random.Range(0, free.Count);
            list[free[k]] = value;
            free.RemoveAt(k);
        }
    }
}
