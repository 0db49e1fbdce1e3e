/*
 * A one-shot buff that raises the flipper force of the player who last hit the ball, chosen by tag
 * PlayerA or PlayerB. It destroys itself when the ball leaves.
 */
using UnityEngine;

public class Buff_Strong : Device
{
    [Header("加强力度")]
    [SerializeField]
    private int _forceAdd = 100;

    public override void OnEnter()
    {
        PlayAudio();

        // A ball with no beater, or a beater with any other tag, only plays the sound. No score or
        // Interact runs because OnEnter is replaced.
        if (ball.beater)
        {
            switch (ball.beater.tag)
            {
                case "PlayerA":
                    DeskController.Instance.forceA += _forceAdd;
                    break;
                case "PlayerB":
                    DeskController.Instance.forceB += _forceAdd;
                    break;
            }
        }
    }

    public override void Interact()
    {
        
    }


    public override void OnExit()
    {
        base.OnExit();

        // The buff is removed on the first exit, so the bonus is granted once.
        DestorySelf();
    }
}
