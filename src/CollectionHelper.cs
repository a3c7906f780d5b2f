/*
 * Extension methods for lists, arrays and dictionaries: null-or-empty checks, seeded or unseeded
 * shuffling and random picks, and predicate searches over plain arrays and dictionary values.
 * Exists and the two-argument FindIndex both go through the range-checked FindIndex.
 * GetRandomValue copies the dictionary values into a list and then uses GetRandomItem.
 */
using System;
using System.Collections.Generic;

// Helper methods for collection (list).
public static class CollectionHelper
{
    /// <summary>
    /// A null collection counts as empty, so callers can skip a separate null check.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
    {
        if (collection == null)
            return true;

        return collection.Count == 0;
    }

    /// <summary>
    /// Passing the same seed reproduces the same permutation, which makes shuffles repeatable.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list, int? seed = null)
    {
        Random random = null;
        if (seed != null)
        {
            random = new Random(seed.Value);
        }
        else
        {
            random = new Random();
        }

        int n = list.Count;
        // Fisher–Yates shuffle: each pass swaps position n with a random index in 0..n, so each
        // slot is settled once. For three items, n=2 picks from 0–2, then n=1 picks from 0–1.
        while (n > 1)
        {
            n--;
            int k = random.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static T GetRandomItem<T>(this IList<T> list, int? seed = null)
    {
        Random random = null;
        if (seed != null)
        {
            random = new Random(seed.Value);
        }
        else
        {
            random = new Random();
        }

        // Next(list.Count) yields 0..Count-1. On an empty list it yields 0 and the indexer throws.
        int index = random.Next(list.Count);
        return list[index];
    }

    public static T GetRandomValue<K, T>(this IDictionary<K, T> dict, int? seed = null)
    {
        List<T> list = new List<T>();
        // The values keep the dictionary's enumeration order, so a seed reproduces a pick only
        // while that order is the same.
        list.AddRange(dict.Values);

        return list.GetRandomItem(seed);
    }

    public static bool Exists<T>(this T[] array, Predicate<T> match)
    {
        return FindIndex(array, match) != -1;
    }

    public static T Find<T>(this T[] array, Predicate<T> match)
    {
        if (match == null)
        {
            throw new ArgumentNullException("match");
        }

        int length = array.Length;
        for (int i = 0; i < length; i++)
        {
            if (match(array[i]))
            {
                return array[i];
            }
        }
        // A default(T) result is ambiguous when the array holds a matching default element;
        // FindIndex can tell the two apart.
        return default(T);
    }

    public static List<T> FindAll<T>(this T[] array, Predicate<T> match)
    {
        if (match == null)
        {
            throw new ArgumentNullException("match");
        }

        List<T> list = new List<T>();
        int length = array.Length;
        for (int i = 0; i < length; i++)
        {
            if (match(array[i]))
            {
                list.Add(array[i]);
            }
        }
        return list;
    }

    public static int FindIndex<T>(this T[] array, Predicate<T> match)
    {
        return FindIndex<T>(array, 0, array.Length, match);
    }

    public static int FindIndex<T>(this T[] array, int startIndex, int count, Predicate<T> match)
    {
        int length = array.Length;
        // Casting to uint turns a negative startIndex into a huge value, so one comparison rejects
        // both negative values and values past the end.
        if (((uint)startIndex) > length)
        {
            throw new ArgumentOutOfRangeException();
        }
        // Comparing against length - count keeps startIndex + count from overflowing. For example,
        // length 5, start 3 and count 3 fails because 3 > 2.
        if ((count < 0) || (startIndex > (length - count)))
        {
            throw new ArgumentOutOfRangeException();
        }
        if (match == null)
        {
            throw new ArgumentNullException("match");
        }
        int endIndex = startIndex + count;
        for (int i = startIndex; i < endIndex; i++)
        {
            if (match(array[i]))
            {
                return i;
            }
        }
        // -1 is the not-found value that Exists tests for.
        return -1;
    }

    public static Dictionary<KType, EType> FindAll<KType, EType>(this IDictionary<KType, EType> dictionary, Predicate<EType> match)
    {
        if (match == null)
        {
            throw new ArgumentNullException("match");
        }
        Dictionary<KType, EType> findDict = new Dictionary<KType, EType>();
        foreach (var pair in dictionary)
        {
            if (match(pair.Value))
            {
                findDict.Add(pair.Key, pair.Value);
            }
        }
        return findDict;
    }

    /// <summary>
    /// Returns the first matching pair in the dictionary's enumeration order, or null when none
    /// matches, hence the nullable return type.
    /// </summary>
    public static KeyValuePair<KType, EType>? Find<KType, EType>(this IDictionary<KType, EType> dictionary, Predicate<EType> match)
    {
        if (match == null)
        {
            throw new ArgumentNullException("match");
        }

        foreach (var pair in dictionary)
        {
            if (match(pair.Value))
            {
                return pair;
            }
        }
        return null;
    }
}
