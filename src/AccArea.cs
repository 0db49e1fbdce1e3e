/*
 * Charges while a ball stays inside. Each stay callback adds a fixed amount to a running total.
 * When the ball leaves, that total becomes the launch force and the total goes back to zero.
 */
using UnityEngine;

public class AccArea : Device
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
        // At the default 50, three stay callbacks build a total of 150, which becomes the launch
        // force on exit.
        _forceAccumulate += _accmulateAmount;

        print(_forceAccumulate);


        base.OnStay();
        
    }

    public override void OnExit()
    {
        // This must come before Launch, because ToLaunch reads _launchForce only after its wait.
        // The later reset clears only the total, so the launch keeps this value.
        _launchForce = _forceAccumulate;
        Launch(Vector2.one);
        base.OnExit();

        _forceAccumulate = 0;
    }
}
