/*
 * Controls one row of the coin stack. SetText shows the text at once, triggers "Grow" and fades
 * the row out after 2 s over about 1 s. Update slides the row up to its target and blends both
 * text colours toward their current goal colours.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinDisplayText : GameClass 
{
	public RectTransform rectTransform;
	
	public Text mainText;
	public Text backgroundText;

	public Color mainTextVisible;
	public Color mainTextInvisible;
	public Color backgroundTextVisible;
	public Color backgroundTextInvisible;

	public Color currentMainTextColor;
	public Color currentBackgroundTextColor;

	float lerpTime;
	float targetTime;

	Vector2 targetDestination;
	Animator animator;

	public void Initialize()
	{
		// Initialize must run before SetText, because the animator is only fetched here.
		SetTextToInvisible(0.1f);
		if(GetComponent<Animator>() != null)
		{
			animator = GetComponent<Animator>();
		}
	}

	public void SetText (string newText)
	{
		StopAllCoroutines();
		mainText.text = newText;
		backgroundText.text = newText;
		SetTextToVisible(0f);
		// SetText needs an Animator component on the same object, since the field stays null
		// without one.
		animator.SetTrigger("Grow");
		StartCoroutine(CoreIEnumerator());
	} 

	IEnumerator CoreIEnumerator()
	{
		yield return new WaitForSeconds(2f);
		SetTextToInvisible(1f);
	}

	public void SetTargetPosition(Vector2 newTargetDestination)
	{
		targetDestination = newTargetDestination;
	}

	public void HideQuick()
	{
		StopAllCoroutines();
		SetTextToInvisible(0.1f);
	}

	public void SetTextToVisible(float newTime)
	{
		currentMainTextColor = mainTextVisible;
		currentBackgroundTextColor = backgroundTextVisible;
		targetTime = newTime;
		lerpTime = 0f;
	}

	public void SetTextToInvisible(float newTime)
	{
		currentMainTextColor = mainTextInvisible;
		currentBackgroundTextColor = backgroundTextInvisible;
		targetTime = newTime;
		lerpTime = 0f;
	}

	void Update()
	{
		// The row only ever moves upward. Once it is at or above its target, it snaps exactly onto
		// it.
		if(rectTransform.anchoredPosition.y < targetDestination.y)
		{
			rectTransform.Translate(Vector2.up * Time.deltaTime * 5f);
		}
		else
		{
			rectTransform.anchoredPosition = targetDestination;
		}

		// The blend factor grows by deltaTime/targetTime, so with 1 s the colour reaches its goal
		// in about a second. With 0 s the factor becomes infinity after the first frame and is
		// clamped, so the colour jumps on the next frame.
		mainText.color = Color.Lerp(mainText.color, currentMainTextColor, lerpTime);
		backgroundText.color = Color.Lerp(backgroundText.color, currentBackgroundTextColor, lerpTime);

		if(lerpTime < 1f)
		{
			lerpTime = lerpTime + Time.deltaTime/targetTime;
		}
	}
}
