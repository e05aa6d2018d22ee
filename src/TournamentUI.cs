/*
 * Refreshes the whole tournament screen: tier name and description, the countdown, one
 * TournamentPanel per place in score order, and the asterisk explanation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TournamentUI : UIClass
{
    public TournamentPanel[] tournamentPanels;
    public Text tournamentName;
    public Text tournamentDesc;
    public Text tournamentTime;
    public Transform asterixExplanation;

    public void UpdateCurrency()
    {
        int remainingTime = (int)GetCurrencyManager().GetTournamentTime().GetCurrencyAmount();
        tournamentTime.text = ConvertIntToTime(remainingTime, false);

        // When the countdown reaches 0 while the screen is open, the exit confirmation is raised.
        if(remainingTime <= 0)
        {
            if(mainPanel.gameObject.activeSelf)
            {
                GetTournamentManager().PressCompleteTournament();
            }
        }
    }

    public override void UpdatePanel()
    {
        tournamentName.text = GetTournamentManager().GetActiveTournament().GetEntityName();
        tournamentDesc.text = GetTournamentManager().GetActiveTournament().GetEntityDesc();
        UpdateCurrency();

        List<int> positions = GetTournamentManager().GetTournamentPositions();
        // GetTournamentPositions always returns five entries, so no more than five panels can be
        // filled.
        for(int i = 0; i < tournamentPanels.Length; i++)
        {
            tournamentPanels[i].UpdatePanel(i, positions[i]);
        }

        // This is the same comparison that puts the asterisk on the player's row.
        if (GetCurrencyManager().GetTournamentScore(4).GetCurrencyAmount() > GetCurrencyManager().GetScore().GetCurrencyAmount())
        {
            asterixExplanation.gameObject.SetActive(true);
        }
        else
        {
            asterixExplanation.gameObject.SetActive(false);
        }
    }
}
