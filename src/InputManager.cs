/*
 * Receives Input System action messages and turns them into request flags on
 * DeskController.Instance, ignoring gameplay actions while enable is false. The flip and fire
 * handlers toggle their flag on each call, so one message sets a flag and the next clears it.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class InputManager : Singleton<InputManager>
{
    public bool enable = true;
    public void OnFlip_LA(InputValue value)
    {
        if (enable) DeskController.Instance.toFlipLA = !DeskController.Instance.toFlipLA;
    }
    public void OnFlip_RA(InputValue value)
    {
        if (enable) DeskController.Instance.toFlipRA = !DeskController.Instance.toFlipRA;
    }
    public void OnFlip_LB(InputValue value)
    {
        if (enable) DeskController.Instance.toFlipLB = !DeskController.Instance.toFlipLB;
    }
    public void OnFlip_RB(InputValue value)
    {
        if (enable) DeskController.Instance.toFlipRB = !DeskController.Instance.toFlipRB;
    }
    /// <summary>
    /// Tilt requests only ever set the flag; DeskController clears it once the step is taken or
    /// undone at the limit.
    /// </summary>
    public void OnRotate_A(InputValue value)
    {
        if (enable) DeskController.Instance.toRotateA = true;
    }
    public void OnRotate_B(InputValue value)
    {
        if (enable) DeskController.Instance.toRotateB = true;
    }
    public void OnFire(InputValue value)
    {
        if (enable) DeskController.Instance.toFire = !DeskController.Instance.toFire;
    }
    public void OnEsc(InputValue value)
    {
        // Esc and Debug are not gated by enable, so they still act while gameplay input is off.
        UIManager.Instance.Back();
    }
    public void OnDebug(InputValue value)
    {
        Debug.Log("Debug模式");
        DebugManager.Instance.enable = !DebugManager.Instance.enable;
    }
}
