/*
 * Moves the baffle alternately down and up over three seconds each time it is triggered, and
 * ignores triggers while a move is running.
 */
using UnityEngine;

public class CentralBaffle : Device
{
    [Header("设备字段")]
    /// <summary>
    /// 状态量
    /// </summary>
    [SerializeField]
    private bool _state = false;
    /// <summary>
    /// 抬起/落下距离
    /// 反馈会弹物体！！！
    /// </summary>
    [SerializeField]
    private double _distance = -8;

    // 设备功能
    public override void Interact()
    {
        if (enable) {
            enable = false;
            // MoveAdd moves relative to the current position. iTween calls reEnable by name when
            // the move finishes, which unlocks the next trigger.
            iTween.MoveAdd(gameObject, iTween.Hash("time", 3d, "y", _distance, "oncomplete", "reEnable"));
            _state = !_state;
            // Negating _distance makes the next call move back the other way. With -8, the baffle
            // goes down 8, then up 8.
            _distance = -_distance;
        }

    }

    public void reEnable() {
        enable = true;
    }
}
