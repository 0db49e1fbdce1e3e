/*
 * A one-shot buff that sets the opponent's flipper force to zero. A ball last hit by PlayerA
 * knocks out PlayerB's force, and the reverse. After _cd seconds, that force is set to 200 and the
 * buff destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FxxkFriend : Device
{
    [Header("持续时间")]
    [SerializeField]
    private float _cd = 5;

    public override void Interact()
    {
        
    }

    public override void OnExit()
    {
        // A ball with no beater leaves the buff armed. Once it fires, enable stays false until the
        // buff is destroyed.
        if (ball.beater && enable)
        {
            enable = false;
            switch (ball.beater.tag)
            {
                case "PlayerA":
                    DeskController.Instance.forceB = 0;
                    StartCoroutine(ReactiveB(_cd));
                    break;
                case "PlayerB":
                    DeskController.Instance.forceA = 0;
                    StartCoroutine(ReactiveA(_cd));
                    break;
            }
        }
    }

    public virtual IEnumerator ReactiveB(float time = 0) {
        yield return new WaitForSeconds(time);
        // Restores the fixed value 200, not the force held before. Any bonus added to that side in
        // the meantime is replaced.
        DeskController.Instance.forceB = 200;
        DestorySelf();
    }
    public virtual IEnumerator ReactiveA(float time = 0) {
        yield return new WaitForSeconds(time);
        DeskController.Instance.forceA = 200;
        DestorySelf();
    }
}
