/*
 * A baffle that pushes an entering ball onward along its current heading with the inherited launch
 * force.
 */
using UnityEngine;

public class BuncyBaffle : Device
{    
    protected override void Awake()
    {
        base.Awake();
    }

    // 设备功能
    public override void Interact()
    {
        print("bbInter");
        Launch(Vector2.one);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

}
