using System.Collections.Generic;
using UnityEngine;

public static class UtilsClass
{
    /// <summary>
    /// A random element of an array or list.
    /// </summary>
    public static T GetRandomElement<T>(this IList<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }
}
