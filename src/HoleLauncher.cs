/*
 * Holds an entering ball by switching off its physics simulation, awards a random 0 to 599 score,
 * and launches it after two seconds. Simulation is switched back on when the ball leaves.
 */
using UnityEngine;

public class HoleLauncher : Device
{

    protected override void Awake()
    {
        base.Awake();
        
    }

    // 设备功能
    public override void Interact()
    {
        print("hlInter");
        ball.rb.simulated = false;
        // This is set before the base OnEnter calls AddScore, so this roll is the amount credited.
        score = Random.Range(0, 600);
        Launch(Vector2.one, 2f);
    }

    public override void OnExit()
    {
        base.OnExit();
        ball.rb.simulated = true;
    }
}
