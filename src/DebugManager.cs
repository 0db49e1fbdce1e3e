/*
 * While enabled, each left click spawns a random pooled ball at the world point under the cursor.
 */
using UnityEngine;

public class DebugManager : Singleton<DebugManager>
{
    public bool enable;

    private void Update()
    {
        if (enable && Input.GetMouseButtonDown(0)) {
            Vector2 bornPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //生成球
            Ball.CreateBall(GameManager.Instance.GetRandomBall(), bornPos);
        }
    }
}
