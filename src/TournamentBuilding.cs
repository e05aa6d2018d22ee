/*
 * Presents the tournament as a building: its core button hands control to the tournament manager,
 * and its texts change with whether the player may enter and whether a tournament is already
 * running.
 */
using UnityEngine;

public class TournamentBuilding : BuildingEntity
{
    public override void PressCoreButton()
    {
        GetTournamentManager().PressTournamentButton();
    }

    public override string GetCategoryText()
    {
        return "This is the Royal Tournament. Compete against rivals for prizes.";
    }

    public override string GetLevelText()
    {
        return "Not upgradable";
    }

    public override bool ShowChoicePanel()
    {
        return true;
    }

    /// <summary>
    /// The label changes as soon as a tournament is active, and it does not check whether that
    /// tournament's timer has run out.
    /// </summary>
    public override string GetUpgradeName()
    {
        if(GetTournamentManager().GetActiveTournament() == null)
        {
            return "Enter Tournament";
        }
        else
        {
            return "Continue Tournament";
        }
    }

    public override string GetUpgradeDesc()
    {   
        // Until the prestige count reaches 3, the description shows progress instead, for example
        // "(1/3)" after one revolt fled.
        if(GetTournamentManager().CanStartTournament())
        {
            if(GetTournamentManager().GetActiveTournament() == null)
            {
                return "Enter the " + GetTournamentManager().FindNextTournament().entityName + ".";
            }
            else
            {
                return "Continue in the " + GetTournamentManager().FindNextTournament().entityName + ".";
            }
        }
        else
        {
            return "You can't yet take part in the Royal Tournament. Flee from 3 revolts. (" + GetCurrencyManager().GetPrestigeNumber().GetCurrencyAmount() + "/3)";
        }
    }

    public override bool ShowLaterConvo()
    {
        // The later conversation is offered under the same condition that gates entry.
        if(GetTournamentManager().CanStartTournament())
        {
            return true;
        }
        return false;
    }
}
