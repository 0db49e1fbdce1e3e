/*
 * Speeds a ball up while it stays inside by multiplying its velocity on every stay callback.
 */
using UnityEngine;

public class AccAreaGai : Device
{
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
        // The growth compounds per callback. At 1.1, three callbacks scale speed by about 1.331,
        // and Ball.Update then caps it at maxVelocity.
        ball.rb.velocity *= _accAmount;


        base.OnStay();
    }

    public override void OnExit()
    {

        base.OnExit();
    }


}
