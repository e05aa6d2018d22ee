/*
 * Runs three small scenes through Play: an immediate-mode GUI with a button and a slider, a camera
 * that follows a player, and a loading scene that passes scene events to UnityDependency. Each
 * test reads lines printed by `show` and `inspect`, and compares them whole after Lines strips
 * carriage returns. Most tests end by requiring an empty error writer; the HatGuy test instead
 * expects exactly one error, from inspecting the diamond that was taken.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TapjoyUnity.Internal;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The UA GUI scene, the HatGuy demo and the Tapjoy glue.</summary>
public class SampleTests
{
    /// <summary>
    /// Split on \n and trim \r, so Assert.Contains can match whole lines whatever line ending the
    /// host writes.
    /// </summary>
    static string[] Lines(string text) { return text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); }

    [Fact]
    public void UaButtonGoesFromPressedToHoverAndTheSliderThumbFollowsADrag()
    {
        using (Play play = new Play("Test"))
        {
            string[] start = Lines(play.Run("wait 0.1", "show"));
            Assert.Contains("Box (x:-100, y:100, width:400, height:500) ", start);
            Assert.Contains("DrawTexture (x:100, y:100, width:100, height:50) button", start);
            Assert.Contains("Label (x:100, y:100, width:100, height:50) hello hello hello hello hello", start);
            Assert.Contains("DrawTexture (x:200, y:100, width:100, height:50) play", start);
            Assert.Contains("DrawTexture (x:300, y:100, width:100, height:50) stop", start);
            Assert.Contains("DrawTexture (x:200, y:300, width:100, height:50) slider", start);
            // A click on the button's rect makes the next frame draw the pressed texture. After
            // 0.1 s with the pointer still there it draws hover, and a click far away gives back
            // the plain texture.
            Assert.Contains("DrawTexture (x:100, y:100, width:100, height:50) button_pressed", Lines(play.Run("click 150 955", "show")));
            Assert.Contains("DrawTexture (x:100, y:100, width:100, height:50) button_hover", Lines(play.Run("wait 0.1", "show")));
            Assert.Contains("DrawTexture (x:100, y:100, width:100, height:50) button", Lines(play.Run("click 1000 500", "show")));
            // A drag from the thumb moves it and sets the value; one past the track's end stops at 100.
            string[] dragged = Lines(play.Run("touch 210 755 290 755", "show", "inspect UA_Slider"));
            Assert.Contains("DrawTexture (x:200, y:300, width:80, height:50) slider_fill", dragged);
            Assert.Contains("DrawTexture (x:280, y:300, width:100, height:50) slider", dragged);
            Assert.Contains("    _val = 80", dragged);
            Assert.Contains("    _val = 100", Lines(play.Run("touch 290 755 900 755", "inspect UA_Slider")));
            Assert.Equal("", play.Err.ToString());
        }
    }

    [Fact]
    public void HatGuyCameraClosesInOnThePlayerWhoTakesADiamondAndTheRightHalfIsTheButton()
    {
        using (Play play = new Play("HatGuy"))
        {
            // Before the first wait the camera has no target yet.
            Assert.Contains("    target = null", Lines(play.Run("inspect Camera")));
            double last = double.MaxValue;
            foreach (string wait in new[] { "wait 0.1", "wait 0.4", "wait 3" })
            {
                string camera = play.Run(wait, "inspect Camera");
                Assert.Contains("    target = Player", Lines(camera));
                // Takes the three numbers between the parentheses after "position" and parses them
                // as floats.
                float[] p = Regex.Match(camera, @"position \((.*?)\)").Groups[1].Value.Split(", ").Select(float.Parse).ToArray();
                // Distance from the camera to the point (2, 1, -5). Each wait must bring it
                // strictly closer, and after 3.5 s in all it must be within 0.01.
                double distance = Math.Sqrt((p[0] - 2) * (p[0] - 2) + (p[1] - 1) * (p[1] - 1) + (p[2] + 5) * (p[2] + 5));
                Assert.True(distance < last, camera);
                last = distance;
            }
            Assert.True(last < 0.01);
            // Diamond1 is gone and Diamond2 is still active. Inspecting Diamond1 writes the single
            // error checked on the next line.
            Assert.Contains("Diamond2 position (6.00, 0.50, 0.00) active", play.Run("inspect Diamond1", "inspect Diamond2"));
            Assert.Equal("inspect: no object Diamond1", play.Err.ToString().Trim());
            // A touch at x 1500 sets isPressed; a touch at x 300 clears it again.
            Assert.Contains("    isPressed = True", Lines(play.Run("touch 1500 500", "inspect HatGuyTouchButton")));
            Assert.Contains("    isPressed = False", Lines(play.Run("touch 300 500", "inspect HatGuyTouchButton")));
        }
    }

    [Fact]
    public void TapjoyInitHandsTheSceneEventsToUnityDependencyOnce()
    {
        using (Play play = new Play("Loading"))
        {
            // Five seconds gives the loading scene time to load Main and raise its scene event.
            play.Run("wait 5");
            // Exactly one scene-loaded line for Main, and UnityDependency reports one scene, Main
            // at index 0.
            Assert.Single(Lines(play.Out.ToString()), "Tapjoy: scene loaded Main (1, Assets/Scenes/Main.unity)");
            Assert.Equal(1, UnityDependency.sceneCount());
            Assert.Equal("Main", ((Scene)UnityDependency.GetSceneAt(0)).name);
            // Back to Loading, as ResetVariables does: its TapjoyUnityInit wakes again and hands nothing.
            SceneManager.LoadScene("Loading");
            // Only the output of this second wait is checked, so the lines from the first load are
            // not counted again.
            string again = play.Run("wait 5");
            Assert.Single(Lines(again), "Tapjoy: scene loaded Loading (0, Assets/Scenes/Loading.unity)");
            Assert.Single(Lines(again), "Tapjoy: scene loaded Main (1, Assets/Scenes/Main.unity)");
            // installed is still 1 after both loads, so the Android binding was installed a single
            // time.
            Assert.Equal(1, ApiBindingAndroid.installed);
            Assert.Equal("", play.Err.ToString());
        }
    }
}
