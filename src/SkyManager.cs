/*
 * Every 0.2 seconds picks a sky sprite from the camera holder's x position. When the sky changes,
 * the new sprite fades in on two foreground renderers and is then copied to the two backgrounds.
 * skyPosition and skyToShow are paired by index.
 */
using UnityEngine;
using System.Collections;

public class SkyManager : GameClass {

	public float[] skyPosition;
	public Sprite[] skyToShow;
	float timeToChangeSpeed = 1.0f;

	public SpriteRenderer backgroundSky1;
	public SpriteRenderer foregroundSky1;

	public SpriteRenderer backgroundSky2;
	public SpriteRenderer foregroundSky2;
	float colourChange;

	public Sprite activeSprite;

	int currentSky = 0;

	void Start () {
		StartCoroutine(CoreIEnumerator());
	}

	/// <summary>
	/// Restarts itself after each check, so polling continues for the object's life.
	/// </summary>
	IEnumerator CoreIEnumerator(){
		yield return new WaitForSeconds(0.2f);
		
		CheckDistance();
		
		StartCoroutine(CoreIEnumerator());
	}

	public void CheckDistance(){
		Vector3 cameraPosition = GetCameraManager().cameraHolder.position;

		int newSky = 0;
		// Picks the first threshold above the camera x, e.g. thresholds {10, 20} and x 15 give sky
		// 1; past every threshold it falls back to sky 0.
		for (int i = 0; i < skyPosition.Length; i++){
			if (cameraPosition.x < skyPosition[i]){
				newSky = i;
				break;
			}
		}

		if (currentSky != newSky){
			currentSky = newSky;
			SetNewSky(skyToShow[currentSky]);
		}
	}

	/// <summary>
	/// A sprite that is already active is ignored; otherwise foreground alpha is reset to 0 before
	/// the fade starts.
	/// </summary>
	public void SetNewSky(Sprite newSpriteSky){
		//If new sky, do background switch up!
		if (newSpriteSky != activeSprite){
			activeSprite = newSpriteSky;
			foregroundSky1.sprite = activeSprite;
			foregroundSky1.color = new Color(foregroundSky1.color.r, foregroundSky1.color.g, foregroundSky1.color.b, 0);
			foregroundSky2.sprite = activeSprite;
			foregroundSky2.color = new Color(foregroundSky2.color.r, foregroundSky2.color.g, foregroundSky2.color.b, 0);
			colourChange = 0;
			StartCoroutine(SkyChangeColourIEnumerator());
		}
	}

	IEnumerator SkyChangeColourIEnumerator(){
		yield return new WaitForEndOfFrame();

		// With a speed of 1, alpha rises by frame time, so the fade lasts about a second; once it
		// reaches 1, the backgrounds take the sprite.
		colourChange += Time.deltaTime * timeToChangeSpeed;

		foregroundSky1.color = new Color(1, 1, 1, colourChange);
		foregroundSky2.color = new Color(1, 1, 1, colourChange);

		if (colourChange < 1){
			StartCoroutine(SkyChangeColourIEnumerator());
		} else {
			backgroundSky1.sprite = activeSprite;
			backgroundSky2.sprite = activeSprite;
		}
	}
}
