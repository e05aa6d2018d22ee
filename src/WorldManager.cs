/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;

public class WorldManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
