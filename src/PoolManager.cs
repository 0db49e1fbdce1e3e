using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab reused once they are deactivated.
/// </summary>
public class PoolManager
{
    private static readonly Dictionary<GameObject, List<GameObject>> _pools = new();

    /// <summary>
    /// An inactive copy of the prefab, else a new one, placed at position and activated.
    /// </summary>
    public static GameObject Release(GameObject prefab, Vector3 position)
    {
        if (!_pools.TryGetValue(prefab, out List<GameObject> pool))
        {
            pool = new List<GameObject>();
            _pools[prefab] = pool;
        }
        GameObject copy = pool.Find(o => o && !o.activeSelf);
        if (copy == null)
        {
            copy = Object.Instantiate(prefab, position, Quaternion.identity);
            pool.Add(copy);
        }
        else
        {
            copy.transform.position = position;
            copy.SetActive(true);
        }
        return copy;
    }
}
