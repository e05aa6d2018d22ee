/*
 * Maps an unpressed button sprite to its pressed version by position: a match at index i in
 * unpressedSprites returns pressedSprites[i], and an unknown sprite returns null.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour 
{
	#region Variables
	public Sprite[] pressedSprites;
	public Sprite[] unpressedSprites;
	#endregion

	public Sprite GetButtonSprite(Sprite unpressedSprite)
	{
		for(int i = 0; i < unpressedSprites.Length; i++)
		{
			if(unpressedSprites[i] == unpressedSprite)
			{
				return pressedSprites[i];
			}
		}

		return null;
	}
}
