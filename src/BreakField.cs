/*
 * Removes a ball from play by deactivating it when it enters. Its score goes to a fixed player
 * instead of to the ball's beater.
 */
using UnityEngine;

public class BreakField : Device
{
    [SerializeField]
    private Player player;

    [SerializeField]
    private string playerTag;

    protected override void Awake()
    {
        base.Awake();

        // When a tag is set, the player is looked up by that tag at wake, replacing any inspector
        // reference. A tag with no object in the scene makes this throw.
        if (playerTag != null && playerTag !="") {
            player = GameObject.FindGameObjectWithTag(playerTag).GetComponent<Player>();
        }
    }

    public override void AddScore()
    {
        // With no player, nothing is credited and no popup is shown.
        if (player) player.Score += score;
            
    }

    public override void Interact()
    {
        ball.gameObject.SetActive(false);
    }
}
