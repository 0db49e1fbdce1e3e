/*
 * A bumper that pushes an entering ball onward along its current heading with the inherited launch
 * force.
 */
using UnityEngine;

public class AttackBumper : Device
{   
    protected override void Awake()
    {
        base.Awake();
    }

    // 设备功能
    public override void Interact()
    {
        print("abInter");
        Launch(Vector2.one);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

}
