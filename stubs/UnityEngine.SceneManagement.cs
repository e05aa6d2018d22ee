// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the host registers a builder
// per scene name (Engine.RegisterScene); a load destroys the current scene's objects at the end of
// the frame and builds the named one.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public string path { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static int sceneCount { get { return Engine.ActiveScene == null ? 0 : 1; } }

        public static Scene GetSceneAt(int index)
        {
            if (index != 0 || Engine.ActiveScene == null) throw new ArgumentException("Invalid scene index " + index);
            return Make(Engine.ActiveScene);
        }

        public static void LoadScene(string sceneName) { Engine.PendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.PendingScene = sceneName;
            return new AsyncOperation();
        }

        internal static Scene Make(string name)
        {
            return new Scene { name = name, buildIndex = Engine.SceneOrder.IndexOf(name), path = "Assets/Scenes/" + name + ".unity" };
        }

        internal static void RaiseLoaded(Scene scene) { if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single); }
        internal static void RaiseUnloaded(Scene scene) { if (sceneUnloaded != null) sceneUnloaded(scene); }
    }
}
