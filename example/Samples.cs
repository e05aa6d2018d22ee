// The samples' scenes: "Test" (the UA immediate-mode GUI widgets) and "HatGuy" (the camera, diamond
// and touch button demo). The Tapjoy glue (TapjoyUnityInit) sits in the Loading scene.
using Rotorz.Demos.HatGuyDemo;
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterSamples()
    {
        Engine.RegisterScene("Test", TestScene);
        Engine.RegisterScene("HatGuy", HatGuy);
    }

    /// <summary>Test.Start creates the buttons and the slider; their textures come from Resources.</summary>
    static void TestScene()
    {
        Camera camera = Kit.Add<Camera>();
        camera.gameObject.tag = "MainCamera";
        Kit.Add<Test>().RectStyle = new GUIStyle();
        Kit.Finish();
    }

    /// <summary>
    /// The Player at (2, 1, 0), a diamond on it and another on the ground, the camera behind and above.
    /// Kit.Finish is left out: the camera's target stays unset, so it looks up the Player itself.
    /// </summary>
    static void HatGuy()
    {
        HatGuyCameraFollow follow = Kit.Add<Camera>().gameObject.AddComponent<HatGuyCameraFollow>();
        follow.gameObject.tag = "MainCamera";
        follow.transform.position = new Vector3(0, 5, -20);
        Collider player = Kit.Add<Collider>("Player").At(2, 1);
        player.gameObject.tag = "Player";
        Kit.Add<Collider>("Ground").At(6, 0).size = new Vector3(4, 1, 1);
        Diamond("Diamond1", 2, 1);
        Diamond("Diamond2", 6, 0.5f);
        Kit.Add<HatGuyTouchButton>();
    }

    static void Diamond(string name, float x, float y)
    {
        HatGuyDiamond diamond = Kit.Add<HatGuyDiamond>(name).At(x, y);
        diamond.gameObject.AddComponent<Collider>().isTrigger = true;
    }
}
