/*
 * Draws a frame-time and fps readout in the top-left corner through immediate-mode GUI, using a
 * frame time smoothed in Update.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moves 10% toward each frame's unscaled time. For example, 0.020 followed by a 0.030
        // frame gives 0.021, shown as 21.0 ms (48 fps).
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width;
        int h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // Integer sizes come from the screen height: a height of 1080 gives a label 21 high and a
        // font size of 36.
        style.fontSize = h * 2 / 60;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
