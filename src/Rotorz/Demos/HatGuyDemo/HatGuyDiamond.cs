/*
 * Pickup that destroys its own GameObject when a collider tagged Player enters its trigger; other
 * colliders are ignored.
 */
using UnityEngine;

namespace Rotorz.Demos.HatGuyDemo
{
    /// <summary>
    /// Simple pick-up component which destroys itself.
    /// </summary>
    public class HatGuyDiamond : MonoBehaviour
    {
        private void OnTriggerEnter(Collider collider)
        {
            if (collider.CompareTag("Player"))
            {
                Destroy(gameObject);
            }
        }
    }
}
