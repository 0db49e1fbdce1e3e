/*
 * A gate that another device opens. Interact turns its box collider into a trigger so balls pass
 * through, and a ball leaving closes it again.
 */
using UnityEngine;

public class LauncherBaffle : Device
{

    /// <summary>
    /// Replaced so that contact only logs. Opening happens only through Interact, called by another
    /// device.
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log(Time.time.ToString()+" "+this+" Enter");
        
    }

    public override void Interact()
    {
        // Once this is a trigger, the base class switches to the trigger callbacks, so the exit
        // that closes the gate comes from OnTriggerExit2D.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        
    }

    public override void OnExit()
    {
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        base.OnExit();
    }

}
