/*
 * When a ball enters, marks it as last hit by this flipper's owner, so later device scores go to
 * that player.
 */
using UnityEngine;

public class Fliper : Device
{
    [SerializeField]
    private Player owner;

    public Player Owner { set => owner = value; }

    // 设备功能
    public override void Interact()
    {
        ball.beater = owner;
    }
}
