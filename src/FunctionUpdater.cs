using UnityEngine;

/// <summary>
/// Calls a function once a frame until it returns true, then removes itself.
/// </summary>
public class FunctionUpdater : MonoBehaviour
{
    private System.Func<bool> _update;

    public static void Create(System.Func<bool> update, string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.AddComponent<FunctionUpdater>()._update = update;
    }

    private void Update()
    {
        if (_update())
        {
            Destroy(gameObject);
        }
    }
}
