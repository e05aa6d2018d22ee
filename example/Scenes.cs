// The scenes the game names ("Loading", "Main") and the samples' scenes ("Test", "HatGuy"), built
// where Unity would load them from the project's scene files.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Main", MainScene.Build);
        RegisterSamples();
    }

    static partial void RegisterSamples();

    /// <summary>A data file shipped beside the game (src/Data), as a TextAsset.</summary>
    public static TextAsset Data(string file)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))) { name = Path.GetFileNameWithoutExtension(file) };
    }

    static void Loading()
    {
        Camera camera = Kit.Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        LoadingScript loading = Kit.Add<LoadingScript>();
        ProgressBar bar = Kit.Add<ProgressBar>("ProgressBar", loading);
        bar.barlength = 500;
        loading.progressBar = bar;
        Kit.Add<TapjoyUnity.Internal.TapjoyUnityInit>();
        Kit.Finish();
    }
}
