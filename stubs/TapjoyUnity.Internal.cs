// Stand-in for the Tapjoy SDK's Unity glue (TapjoyUnity.Internal): the binding is installed once,
// and UnityDependency keeps the scene events and look-ups that TapjoyUnityInit hands it.
using System;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        internal static int installed;
        public static void Install() { installed++; }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<int, object> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnSceneLoaded(object scene, int buildIndex, string name, string path, int loadSceneMode)
        {
            UnityEngine.Engine.Out.WriteLine("Tapjoy: scene loaded " + name + " (" + buildIndex + ", " + path + ")");
        }

        public static void OnSceneUnloaded(object scene, int buildIndex, string name, string path)
        {
            UnityEngine.Engine.Out.WriteLine("Tapjoy: scene unloaded " + name);
        }
    }
}
