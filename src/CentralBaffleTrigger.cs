/*
 * Forwards a ball hit to the linked device by calling its Interact after a one-second delay.
 */
using UnityEngine;

public class CentralBaffleTrigger : Device
{
    [Header("设备字段")]
    /// <summary>
    /// 设备01
    /// </summary>
    [SerializeField]
    private Device _trigge;

    // 设备功能
    public override void Interact()
    {
        print("CBTInter");
        Trigge(_trigge,1f);
        // 开关设备
    }
}
