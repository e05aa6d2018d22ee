/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class PurchaseUI : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
