/*
 * Shows a floating stack of reused text rows above the active building's villager. AddNewText
 * moves the last row to the front, drops every row 45 units below its slot and lets it rise into
 * slot i*45. It then writes the new text into row 0. A change of villager hides all the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinDisplayController : GameClass 
{
	public RectTransform rectTransform;
	public Villager activeVillager;
	public List<CoinDisplayText> coinDisplayList = new List<CoinDisplayText>();

	public void AddNewText(string newText)
	{
		//Hide last coin
 		CoinDisplayText cd = coinDisplayList[coinDisplayList.Count - 1];
		coinDisplayList.RemoveAt(coinDisplayList.Count - 1);
		
		coinDisplayList.Insert(0, cd);

		//Move all coins down
		for (int i = 0; i < coinDisplayList.Count; i++) 
		{
			// Example: row 2 is placed at y 45 and given a target of 90, and
			// CoinDisplayText.Update slides it up.
			coinDisplayList[i].rectTransform.anchoredPosition = new Vector2(0, -45 + (i)*(45));
		}

		//Set all destinations
		for (int i = 0; i < coinDisplayList.Count; i++) 
		{
			coinDisplayList[i].SetTargetPosition(new Vector2(0, (i)*(45)));
		}

		coinDisplayList[0].SetText(newText);
		// The fixed index needs at least five rows; the fifth row is faded out quickly.
		coinDisplayList[4].HideQuick();
	}
	
	void Awake()
	{
		for (int i = 0; i < coinDisplayList.Count; i++) 
		{
			coinDisplayList[i].Initialize();
		}
	}

	public void SetActiveVillager()
	{
		activeVillager = GetActiveBuilding().GetVillager();

		for (int i = 0; i < coinDisplayList.Count; i++) 
		{
			coinDisplayList[i].HideQuick();
		}
	}

	void LateUpdate()
	{
		if(GetActiveBuilding().GetVillager() != activeVillager)
		{
			SetActiveVillager();
		}

		if(activeVillager != null)
		{
			rectTransform.anchoredPosition = activeVillager.transform.position + new Vector3(0, 1f, -1f);
		}
	}
}
