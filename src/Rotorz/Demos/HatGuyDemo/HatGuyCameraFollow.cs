/*
 * Keeps the camera trailing a target along the z axis with smoothing. When no target is assigned,
 * Start looks up the Player-tagged object.
 */
using UnityEngine;

namespace Rotorz.Demos.HatGuyDemo
{
    /// <summary>
    /// Smoothly follow player's character.
    /// </summary>
    public class HatGuyCameraFollow : MonoBehaviour
    {
        public Transform target;

        public float smoothTime = 0.5f;
        public float distance = 5f;

        /// <summary>
        /// SmoothDamp reads and writes this velocity every frame, so it must persist between Update
        /// calls.
        /// </summary>
        private Vector3 _smoothVelocity;

        private void Start()
        {
            if (target == null)
            {
                GameObject player = GameObject.FindWithTag("Player");
                if (player != null)
                {
                    target = player.transform;
                }
            }
        }

        private void Update()
        {
            if (target != null)
            {
                Vector3 destination = target.position;
                // With distance 5 and the target at z 10, the camera aims for z 5; x and y aim
                // straight at the target's x and y.
                destination.z -= distance;

                transform.position = Vector3.SmoothDamp(
                    transform.position,
                    destination,
                    ref _smoothVelocity,
                    smoothTime
                    );
            }
        }
    }
}
