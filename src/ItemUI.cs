/*
 * Builds a grid of item panels from the research entries of availableItems, sorted so the highest
 * rarity comes first, and reports collection progress. BuildButtons runs once from Start and
 * creates one panel per item; UpdateButtons binds each panel to the item with the same index and
 * refreshes the chest buttons. The counting methods read sortedItems, so they return 0 before
 * BuildButtons has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : UIClass
{
    public ResearchHolder availableItems;
    public ItemPanel template;
    public Transform holder;
    public List<ItemPanel> itemButtons = new List<ItemPanel>();
	public ChestButton[] chestbuttons;


    private List<ItemEntity> sortedItems = new List<ItemEntity>();
    /// <summary>
    /// Grid layout in anchored UI units: the first panel sits at (-1000, 300) and each column or
    /// row step moves it 242 units.
    /// </summary>
    private const float xOffset = -1000;
    private const float yOffset = 300;
    private const float xModification = 121 * 2;
    private const float yModification = -121 * 2;
    public int pageNumber;
    public Text itemLevel;


    private void Start()
    {
        BuildButtons();
    }

    public int GetNumberOfUnlockedItems()
    {
        int count = 0;
        for ( int i =0; i < sortedItems.Count; i++)
        {
            if ( sortedItems[i].IsUnlocked())
            {
                count++;
            }
        }

        return count;
    }

    public int GetNumberOfMaxItems()
    {
		int count = 0;
		for ( int i =0; i < sortedItems.Count; i++)
		{
			if ( sortedItems[i].IsEntityMaxLevel())
			{
				count++;
			}
		}

		return count;
    }

	public int GetCurrentLevel()
	{
		int total = 0;
		for ( int i =0; i < sortedItems.Count; i++)
		{
			total += sortedItems[i].GetLevel();
		}

		return total;
	}

	public int GetMaxLevel()
	{
		int total = 0;
		for ( int i =0; i < sortedItems.Count; i++)
		{
			total += sortedItems[i].GetMaxLevel();
		}

		return total;
	}

    /// <summary>
    /// Compares p2 to p1, so List.Sort orders items by descending rarity.
    /// </summary>
    static int SortByRarity(ItemEntity p1, ItemEntity p2)
    {
        return p2.GetRarity().CompareTo(p1.GetRarity());
    }

    public void BuildButtons()
    {
        for (int i = 0; i < availableItems.research.Length; i++)
        {
            sortedItems.Add((ItemEntity)availableItems.research[i]);
        }

        sortedItems.Sort(SortByRarity);

        for (int i = 0; i < sortedItems.Count; i++)
        {
            ItemPanel newItemPanel = Instantiate(template);
            newItemPanel.transform.SetParent(holder);
            RectTransform buttonPos = newItemPanel.GetRectTransform();
            // Items fill columns of three from top to bottom: index 4 gives column 1, row 1, which
            // places it at (-758, 58).
            buttonPos.anchoredPosition = new Vector2(xOffset + ((i / 3) * xModification), yOffset + ((i % 3) * yModification));
            buttonPos.localScale = new Vector2(1, 1);
            itemButtons.Add(newItemPanel);
        }

        UpdateButtons();
    }			




    private void UpdateButtons()
    {
        for (int i = 0; i < sortedItems.Count; i++)
        {
            itemButtons[i].BuildPanel(sortedItems[i]);
        }

		for (int i = 0; i < chestbuttons.Length; i++) {
			chestbuttons [i].UpdatePanel ();
		}
		
    }

	public override void UpdatePanel ()
	{
		UpdateButtons ();
		itemLevel.text = GetItemProgress ().ToString ("N1") + "%";

	}

	public float GetItemProgress()
	{
		// Summed item levels as a percentage of summed max levels; for example, 30 of 120 levels
		// gives 25, shown as "25.0%".
		return ((float)GetCurrentLevel () / (float)GetMaxLevel ()) * 100;
	}
}
