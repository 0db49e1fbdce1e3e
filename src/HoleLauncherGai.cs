/*
 * Slows an entering ball to speed 2 along its heading, then pushes it on with the launch force
 * after half a second.
 */
using UnityEngine;

public class HoleLauncherGai : Device
{

    protected override void Awake()
    {
        base.Awake();

    }

    // 设备功能
    public override void Interact()
    {
        print("hlInter");
        // Normalizing keeps the direction. A ball at rest stays at rest here and gets no push
        // later.
        ball.rb.velocity = ball.rb.velocity.normalized * 2f;

        Launch(Vector2.one, 0.5f);
    }

    public override void OnExit()
    {
        base.OnExit();

    }
}
