/*
 * Spins an attached light all the time. When a ball enters, it pushes the ball onward along its
 * current heading with the inherited launch force.
 */
using UnityEngine;

public class AccelerationBand : Device
{
    [SerializeField]
    Transform light;
    [SerializeField]
    float angelV = 0.5f;
    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        // The rotation step is per frame, not per second, so the spin speed follows the frame
        // rate.
        light.transform.Rotate(Vector3.forward * angelV);       
    }

    // 设备功能
    public override void Interact()
    {
        print("accInter");
        Launch(Vector2.one);
    }

    public override void OnExit()
    {
        base.OnExit();
    }


}
