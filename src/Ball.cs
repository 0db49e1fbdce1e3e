/*
 * Represents a pinball. The factory methods take an instance from the pool at a position and cache
 * its Rigidbody2D, and each frame its speed is clamped to a maximum.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public BallType type;

    [SerializeField]
    private float maxVelocity = 10;

    /// <summary>
    /// The player credited by device scores. Fliper sets it, and it is copied to the balls that
    /// Buff_MoreBall spawns.
    /// </summary>
    public Player beater;
    public Rigidbody2D rb;

    //生成球，返回球脚本
    public static Ball CreateBall(Vector2 bornPos)
    {
        //pool get
        GameObject ball = PoolManager.Release(GameManager.Instance.GetRandomBall(), bornPos);
        // rb is filled only here, so a ball created any other way needs rb assigned before device
        // code uses it.
        Ball ballComponent = ball.GetComponent<Ball>();
        ballComponent.rb = ball.GetComponent<Rigidbody2D>();
        return ballComponent;
    }

    public static Ball CreateBall(GameObject prefab, Vector2 bornPos) {
        GameObject ball = PoolManager.Release(prefab, bornPos);
        Ball ballComponent = ball.GetComponent<Ball>();
        ballComponent.rb = ball.GetComponent<Rigidbody2D>();
        return ballComponent;
    }


    private void Update()
    {
        // This rescales the velocity instead of replacing it, so the direction is kept. At speed
        // 15 with a maximum of 10, the velocity is multiplied by 2/3.
        if (rb.velocity.magnitude > maxVelocity)
            rb.velocity *= maxVelocity / rb.velocity.magnitude;
    }
}
