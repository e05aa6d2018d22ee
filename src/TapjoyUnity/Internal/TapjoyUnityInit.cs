/*
 * Connects the Tapjoy runtime to Unity once per process by installing the Android binding and
 * handing UnityDependency the scene load and unload events, scene lookups and the JSON serializer
 * as delegates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        static bool initialized = false;

        void Awake()
        {
            // The static flag keeps later Awake calls from subscribing the scene handlers again.
            if (!initialized)
            {
                initialized = true;
                ApiBindingAndroid.Install();

                // Set up dependencies on Unity API methods
                SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(scene, scene.buildIndex, scene.name, scene.path, (int)mode);
                SceneManager.sceneUnloaded += scene => UnityDependency.OnSceneUnloaded(scene, scene.buildIndex, scene.name, scene.path);
                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetSceneAt = index => SceneManager.GetSceneAt(index);
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }
    }
}
