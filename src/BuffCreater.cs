/*
 * Spawns one random buff per ball pass, at a random x within 5 units either side of the device,
 * and re-arms when the ball leaves.
 */
using UnityEngine;

public class BuffCreater : Device
{
    public override void OnEnter()
    {
        // Replaces the base entry, so no animation or sound plays, only the spawn and the score.
        Interact();
        AddScore();
    }

    public override void Interact()
    {
        
        Vector2 randPos = new(Random.Range(gameObject.transform.position.x - 5, gameObject.transform.position.x + 5), gameObject.transform.position.y);

        if (enable) {
            // Cleared before spawning, so stay callbacks and repeat entries cannot spawn a second
            // buff until OnExit sets it back.
            enable = false;
            GameManager.Instance.CreateRandomBuff(randPos);
        }
    }

    /// <summary>
    /// 辅助开关
    /// </summary>
    public override void OnExit()
    {
        enable = true;
        base.OnExit();
    }
}
