/*
 * Sample scene that places a text button, a play button 100 pixels to its right, a stop button 100
 * pixels further and a slider below. It also draws a styled box that starts 100 pixels left of the
 * screen edge.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public GUIStyle RectStyle;

    void Start()
    {
        UA_Button btn = UA_Button.Create(transform);
        btn.pos = new Vector2(100, 100);
        btn.text = "hello hello hello hello hello";

        UA_Play play = UA_Play.CreatePlay();
        // Positions are copied and then shifted, giving the play button (200, 100) and the stop
        // button (300, 100).
        play.pos = btn.pos;
        play.x += 100;

        UA_Stop stop = UA_Stop.CreateStop();
        stop.pos = play.pos;
        stop.x += 100;

        UA_Slider slider = UA_Slider.Create();
        slider.pos = new Vector2(200, 300);
    }

    void OnGUI()
    {
        GUI.Box(new Rect(-100, 100, 400, 500), string.Empty, RectStyle);
    }
}
