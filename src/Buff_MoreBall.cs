/*
 * A one-shot buff that splits a ball. When the ball leaves, it takes a set number of extra balls
 * from the pool at the ball's position. Each one is pushed along the ball's velocity, skewed by a
 * random offset, and then the buff destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buff_MoreBall : Device
{
    [Header("球个数")]
    [SerializeField]
    private int _ballAmount = 5;
    [SerializeField]
    private float _cd = 1f;
    /// <summary>
    /// Left empty, so entry runs no Interact, score, animation or sound.
    /// </summary>
    public override void OnEnter()
    {    
    }

    public override void Interact()
    {
        Launch(Vector2.one);     
        
    }

    /// <summary>
    /// 复制球
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();

        if (enable)
        {
            for (int i = 0; i < _ballAmount; i++)
            {
                // Each component is an integer from 0 to 99, so the skew always points up and to
                // the right. After normalizing, it sets only the direction, and _launchForce sets
                // the size of the push.
                Vector2 randvel = new(Random.Range(0, 100), Random.Range(0, 100));

                Ball newBall = Ball.CreateBall(ball.transform.position);
                // Spawned balls inherit the scorer, so their points go to the same player.
                newBall.beater = ball.beater;
                newBall.rb.AddForce((ball.rb.velocity + randvel).normalized * _launchForce);
            }
            // Destroyed after its first split, so each buff fires once.
            DestorySelf();
        }        
    }

    /// <summary>
    /// Sets enable back to true after the given delay, through a coroutine on this object.
    /// </summary>
    public virtual void Reactive(float time) {
        StartCoroutine(ToReactive(time));
    }
    public virtual IEnumerator ToReactive(float time = 0) {
        yield return new WaitForSeconds(time);
        enable = true;
    }
}
