/*
 * Opens the linked device as soon as a ball enters, through Trigge with no delay. The coroutine's
 * wait still defers the call by at least one frame.
 */
using UnityEngine;

public class LauncherBaffleTrigger : Device
{
    [Header("设备字段")]
    /// <summary>
    /// 设备01
    /// </summary>
    [SerializeField]
    private Device _trigge;

    /// <summary>
    /// Replaces the base entry, so there is no score, animation or sound.
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log(Time.time.ToString()+" "+this+" Enter");
        Interact();
    }

    // 设备功能
    public override void Interact()
    {
        Trigge(_trigge);
        
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
