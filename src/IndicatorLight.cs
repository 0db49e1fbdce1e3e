/*
 * Turns on its Light2D when a ball enters, turns it off when the ball leaves, and scores 10 per
 * entry.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class IndicatorLight : Device
{
    protected override void Awake()
    {
        base.Awake();
        // Set at wake, so any score entered in the inspector is overridden.
        score = 10;
    }
    

    // 设备功能
    public override void Interact()
    {
        print("IndicatorLight");
        gameObject.GetComponent<Light2D>().enabled = true;
    }

    public override void OnExit()
    {
        gameObject.GetComponent<Light2D>().enabled = false;
        base.OnExit();
    }
}
