/*
 * Spins in place. While a ball stays inside, each stay callback awards a random 0 to 399 points
 * and kicks the ball onward if its speed falls below 4.
 */
using UnityEngine;

public class GravityWell : Device
{   
    private void Update()
    {
        transform.Rotate(Vector3.forward * 0.5f);
    }

    // 设备功能
    public override void Interact()
    {
        print("GwAInter");

    }

    public override void OnStay()
    {
        // The score is rerolled on every callback, so a ball that lingers collects many separate
        // awards.
        score = Random.Range(0, 400);
        AddScore();

        // Only slow balls are pushed. A faster ball just keeps scoring as it passes through.
        if (ball.rb.velocity.magnitude < 4f)
        {
            Launch(Vector2.one);
        }
        


        base.OnStay();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
