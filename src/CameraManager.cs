/*
 * Moves the camera holder toward a target point. MoveMainCamera(Vector2, bool, float) stores the
 * target, shifted 1.1 units down and placed at z = -12, along with the speed. It then restarts a
 * coroutine that runs one step per frame and starts itself again until done. In cinematic mode the
 * holder slides sideways at a constant speed. Otherwise it eases toward the target, tells the
 * building manager once it is within 1 unit, and snaps onto the target when within 0.01.
 */
using UnityEngine;
using System.Collections;


public class CameraManager : GameClass {


    public Transform cameraHolder;
	bool travelling;
	public Vector3 targetDestination = new Vector2(0f, 0f);
	float speed = 2;

    public void MoveMainCamera (Vector2 newPosition, bool instant, float newSpeed) {
		targetDestination = new Vector3(newPosition.x, newPosition.y - 1.1f, -12);
		speed = newSpeed;
		travelling = true;
		if (instant)
			cameraHolder.position = new Vector3(targetDestination.x, targetDestination.y, -12);
		// Each step starts the next one, so stopping old coroutines first keeps only one movement
		// chain running.
		StopAllCoroutines();
		StartCoroutine(MoveMainCamera ());
    }

    void Move() {
        transform.Translate(Vector2.left * Time.deltaTime * 1);
    }

	/// <summary>
	/// Returns false on the frame the holder reaches or crosses the target x, and true while it is
	/// still short of it.
	/// </summary>
	public bool MovePerSec () {
		if (cameraHolder.position.x < targetDestination.x) {
			cameraHolder.Translate (Vector2.right * Time.deltaTime * speed);
			if (cameraHolder.position.x >= targetDestination.x) {
				return false;
			}
		}
		if (cameraHolder.position.x > targetDestination.x) {
			cameraHolder.Translate (Vector2.left * Time.deltaTime * speed);
			if (cameraHolder.position.x <= targetDestination.x) {
				return false;
            }
		}
		return true;
	}

	IEnumerator MoveMainCamera () {
		if (GetCinematicManager().InCinematicMode()) {
			yield return new WaitForEndOfFrame();
			if (MovePerSec()) {
                StartCoroutine(MoveMainCamera());
            }
		} else {
			// Lerp by deltaTime times speed closes a fixed share of the remaining gap each frame,
			// so the camera slows as it nears the target.
			cameraHolder.position = Vector3.Lerp (cameraHolder.position, new Vector3(targetDestination.x, targetDestination.y, -12), Time.deltaTime * speed);

			yield return new WaitForEndOfFrame();

			// The travelling flag makes the arrival notice fire once per MoveMainCamera call.
			if (travelling && Vector2.Distance(cameraHolder.position, targetDestination) < 1) {
				travelling = false;
				GetBuildingManager().ArrivedAtBuilding();
			}

			if (Vector2.Distance(cameraHolder.position, targetDestination) < .01f) {
				cameraHolder.position = targetDestination;
			} else {
				StartCoroutine(MoveMainCamera ());
			}
		}
	}
}
