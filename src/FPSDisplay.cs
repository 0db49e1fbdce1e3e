/*
 * Shows frame time and FPS in the top-left corner. The value is an exponential moving average of
 * unscaled frame time, so it keeps working when timeScale is 0.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime = 0f;

    private void Update()
    {
        // Each frame moves the average 10% toward the latest delta. From 0.02, a 0.03 frame makes
        // it 0.021.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    private void OnGUI()
    {
        int width = Screen.width;
        int height = Screen.height;
        GUIStyle style = new GUIStyle();
        Rect rect = new Rect(0f, 0f, width, height * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // The font size and label height are 2% of the screen height using integer division, for
        // example 18 px at 900.
        style.fontSize = height * 2 / 100;
        style.normal.textColor = Color.white;
        float msec = deltaTime * 1000f;
        float fps = 1f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
