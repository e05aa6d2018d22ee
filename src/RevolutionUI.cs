/*
 * Chooses which revolution options appear in a scroll view, rebuilding the list from the game
 * manager's revolution entities on every UpdatePanel.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class RevolutionUI : UIClass
{
    public override void Initialize()
    {
        base.Initialize();

        UpdateRevolutionEntities();
        scrollHolder.Initialize(gameEntities);
    }

    public UIScrollHolder scrollHolder;

    public Text revolutionText;

    public override void UpdatePanel()
    {
        // UpdateRevolutionEntities only appends, so the list must be cleared before each rebuild.
        gameEntities.Clear();

        revolutionText.text = ConvertNumberToNiceNumber(GetCurrencyManager().GetDominationConversion());

        UpdateRevolutionEntities();

        scrollHolder.SetGameEntities(gameEntities, true);
    }

    public GameEntity ad1;
    public GameEntity ad2;
    public GameEntity ad3;

    private List<GameEntity> gameEntities = new List<GameEntity>();

    /// <summary>
    /// Affordable entities are listed, except ad2, which appears only when ad1 is unaffordable.
    /// Unaffordable entities are skipped, except RevolutionSurpress, which is always listed. The
    /// order follows the game manager's array.
    /// </summary>
    public void UpdateRevolutionEntities()
    {
        for (int i = 0; i < GetGameManager().revolutionEntities.Length; i++)
        {
            if (GetGameManager().revolutionEntities[i].CanAfford())
            {
                if (GetGameManager().revolutionEntities[i].entityID == ad2.entityID)
                {
                    if (!ad1.CanAfford())
                    {
                        gameEntities.Add(GetGameManager().revolutionEntities[i]);
                    }
                }
                else
                {
                    gameEntities.Add(GetGameManager().revolutionEntities[i]);
                }
            }
            else if (GetGameManager().revolutionEntities[i].entityID == EntityID.RevolutionSurpress)
            {
                gameEntities.Add(GetGameManager().revolutionEntities[i]);
            }
        }
    }
}
