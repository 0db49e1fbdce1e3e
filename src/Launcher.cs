/*
 * Charges and accelerates together. While a ball stays, each callback adds to a force total and
 * multiplies the ball's velocity. On exit, the total becomes the launch force and is reset.
 */
using UnityEngine;

public class Launcher : Device
{
    [Header("设备字段")]
    /// <summary>
    /// 蓄力累积值
    /// </summary>
    [SerializeField]
    private float _forceAccumulate = 0f;
    /// <summary>
    /// 蓄力累积量
    /// </summary>
    [SerializeField]
    private float _accmulateAmount = 50f;
    /// <summary>
    /// 速度倍率
    /// </summary>
    [SerializeField]
    private float _accAmount = 1.1f;

    protected override void Awake()
    {
        base.Awake();
    }

    // 设备功能
    public override void Interact()
    {
        print("accAInter");

    }

    public override void OnStay()
    {
        // With the defaults, four stay callbacks give a force of 200 while the speed grows by
        // 1.1^4, about 1.46, subject to Ball's cap.
        _forceAccumulate += _accmulateAmount;
        // 按倍率改变球速
        ball.rb.velocity *= _accAmount;
        base.OnStay();        
    }

    public override void OnExit()
    {
        _launchForce = _forceAccumulate;
        Launch(Vector2.one);
        base.OnExit();

        // Cleared after Launch. _launchForce keeps its value until the next exit overwrites it.
        _forceAccumulate = 0;
    }
}
