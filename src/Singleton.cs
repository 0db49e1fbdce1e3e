using UnityEngine;

/// <summary>
/// One instance of T reachable from any script; the latest one to wake is Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
