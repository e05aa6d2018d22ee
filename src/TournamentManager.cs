/*
 * Runs the tournament lifecycle. It uses the prestige count and the active tournament number to
 * decide whether the building button enters, resumes or finishes a tournament. It also ranks the
 * five competitors by score, and on completion pays the reward pack for the player's place and
 * stores the next tier. The active and next tier numbers live in save data and are resolved to
 * TournamentEntity objects by ID on every use. Four self-restarting coroutines add random score to
 * rivals 0 to 3 during a round, and offline time is applied in one batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class TournamentManager : Manager
{
    public TournamentEntity[] tournaments;

    /// <summary>
    /// Only the timer is read, so this also reports the tournament as over when none has been
    /// started and the timer holds 0.
    /// </summary>
    public bool IsTournamentOver()
    {
        if(GetCurrencyManager().GetTournamentTime().GetCurrencyAmount() > 0)
        {
            return false;
        }
        return true;
    }

    public void PressTournamentButton()
    {
        if(CanStartTournament())
        {
            // There are three states: with no active tournament the player is asked to enter the
            // next tier, an expired tournament asks to exit and collect rewards, and otherwise the
            // running tournament UI reopens.
            if(GetActiveTournament() == null)
            {
                GetUIManager().ShowConfirmMessage(FindNextTournament(), ConfirmUIID.EnterTournament);
            }
            else if(IsTournamentOver())
            {
                PressCompleteTournament();
            }
            else
            {
                GetUIManager().ShowTournamentUI();
            }
        }
    }

    public bool CanRankUpByNumber(int number)
    {
        // The number is a finishing place (0 = 1st); only first place promotes, and only when a
        // higher tier is linked. An active tournament is required.
        if(number == 0)
        {
            if(GetTournamentManager().GetActiveTournament().CanRankUp())
            {
                return true;
            }
        }
        return false;
    }

    public bool CanRankDownByNumber(int number)
    {
        // 4th and 5th place demote when a lower tier is linked, and 2nd and 3rd place always
        // maintain.
        if(number == 3 || number == 4)
        {
            if(GetTournamentManager().GetActiveTournament().CanRankDown())
            {
                return true;
            }
        }
        return false;
    }

    public string GetUpdateRankText(int number, bool past)
    {
        string word = string.Empty;

        // The past flag turns the word into Promoted, Demoted or Maintained; promotion is tested
        // first.
        if(GetTournamentManager().CanRankUpByNumber(number))
        {
            if(past)
            {
                word = "d";
            }
            return "<color=#33BA21FF>Promote" + word + "</color>";
        }
        else if(GetTournamentManager().CanRankDownByNumber(number))
        {
            if(past)
            {
                word = "d";
            }
            return "<color=#ff0000ff>Demote" + word + "</color>";
        }
        else 
        {
            if(past)
            {
                word = "ed";
            }
            return "<color=#ffa500ff>Maintain" + word + "</color>";
        }
    }

    public void PressCompleteTournament()
    {
        if(IsTournamentOver())
        {
            GetUIManager().ShowConfirmMessage(GetActiveTournament(), ConfirmUIID.ExitTournament);
        }
    }

    public string GetTournamentPositionText(int newPosition)
    {
        string text = string.Empty;
        switch (newPosition)
        {
            case 0:
                text = "1st Place";
                break;
            case 1:
                text = "2nd Place";
                break;
            case 2:
                text = "3rd Place";
                break;
            case 3:
                text = "4th Place";
                break;
            case 4:
                text = "5th Place";
                break;
        }

        return text;
    }
    
    public bool CanStartTournament()
    {
        if(GetCurrencyManager().GetPrestigeNumber().GetCurrencyAmount() >= 3)
        {
            return true;
        }
        return false;
    }

    public void AdjustTournamentForOfflineTime(double offlineTime)
    {
        double tournamentTime = GetCurrencyManager().GetTournamentTime().GetCurrencyAmount();
        // Offline time is capped at the remaining tournament time, so rivals earn only for the
        // part of the absence inside the round. Example: 300 s left and 900 s away gives 300 s of
        // scoring, and with 0 s left they earn nothing.
        if(tournamentTime - offlineTime < 0)
        {
            offlineTime = tournamentTime;
        }

        if(GetActiveTournament() != null)
        {
            GetActiveTournament().AdjustScoresForOffline(offlineTime, 0);
            GetActiveTournament().AdjustScoresForOffline(offlineTime, 1);
            GetActiveTournament().AdjustScoresForOffline(offlineTime, 2);
            GetActiveTournament().AdjustScoresForOffline(offlineTime, 3);
            if(!IsTournamentOver())
            {
                GetCurrencyManager().GetTournamentTime().AddCurrencyAmount(offlineTime * -1);
                // Clamps the timer to exactly 0 once it has run out.
                if(IsTournamentOver())
                {
                    GetCurrencyManager().GetTournamentTime().SetCurrencyAmount(0);
                }
            }
        }  
    }

    public int GetTournamentPositionByNumber(int number)
    {
        List<int> positions = GetTournamentPositions();

        for(int i = 0; i < positions.Count; i++)
        {
            if(positions[i] == number)
            {
                return i;
            }
        }
        // Returns 0 (first place) when the number is not one of the five slots.
        return 0;
    }

    public List<int> GetTournamentPositions()
    {
        List<int> positions = new List<int>();
        for(int i = 0; i < 5; i++)
        {
            positions.Add(i);
        }

        // Sorts the slot numbers 0 to 4 by score, highest first, so index i holds the slot in
        // place i; List.Sort is unstable, so tied scores have no fixed order.
        positions.Sort((first, second) => GetTournamentScore(second).CompareTo(GetTournamentScore(first)));
        return positions;
    }

    public void CompleteTournament()
    {
        int position = GetTournamentPositionByNumber(4);
        int tournamentNumber = 0;
        TournamentEntity currentTournament = GetActiveTournament();
        // Promotion or demotion depends on the player's place (slot 4); otherwise the current
        // tier's own ID is kept.
        if(CanRankUpByNumber(position))
        {
            tournamentNumber = (int)currentTournament.nextTournament.tournamentID;
        }
        else if(CanRankDownByNumber(position))
        {
            tournamentNumber = (int)currentTournament.previousTournament.tournamentID;
        }
        else
        {
            tournamentNumber = (int)currentTournament.tournamentID;
        }
        // Rewards must be taken before the active number is reset, because GetRewardPack looks up
        // the pack on the active tournament.
        GetRewardPack(position).GiveRewards();
        SetTournamentNumber((int)TournamentID.None);
        SetNextTournamentNumber(tournamentNumber);
        GetUIManager().PressReturnButton();
    }

    public bool TournamentActive()
    {
        if(GetActiveTournament() != null)
        {
            return true;
        }
        return false;
    }

    public override void ActionPerSecond()
    {
        base.ActionPerSecond();
    }

    public TournamentEntity FindTournamentByID(int newID)
    {
        for(int i = 0; i < tournaments.Length; i++)
        {
            if(newID == (int)tournaments[i].tournamentID)
            {
                return tournaments[i];
            }
        }
        return null;
    }

    public TournamentEntity FindNextTournament()
    {
        TournamentEntity nextTournament = null;
        // A stored next number of 0 means no tier has been chosen yet, so the first tier, ID 1, is
        // used.
        if(GetNextTournamentNumber() == (int)TournamentID.None)
        {
            nextTournament = FindTournamentByID((int)TournamentID.Tournament1);
        }
        else
        {
            nextTournament = FindTournamentByID(GetNextTournamentNumber());
        }
        return nextTournament;
    }

    public void StartNewTournament()
    {
        if(CanStartTournament())
        {
            // Applies the same default as FindNextTournament and writes it back, so the chosen
            // tier becomes the active one; a tier with that ID must exist.
            if(GetNextTournamentNumber() == (int)TournamentID.None)
            {
                SetNextTournamentNumber((int)TournamentID.Tournament1);
            }
            SetTournamentNumber(GetNextTournamentNumber());
            GetActiveTournament().StartNewTournament();
        }
    }

    public Sprite GetTournamentSprite(int number)
    {
       return GetActiveTournament().GetTournamentSprite(number);
    }

    public double GetTournamentScore(int number)
    {
        return GetCurrencyManager().GetTournamentScore(number).GetCurrencyAmount();
    }

    public RewardPack GetRewardPack(int number)
    {
        return GetActiveTournament().GetRewardPackByNumber(number);
    }

    public override void InitializeManager()
    {
        StartCoroutine(TournamentScoreIEnumerator(0));
        StartCoroutine(TournamentScoreIEnumerator(1));
        StartCoroutine(TournamentScoreIEnumerator(2));
        StartCoroutine(TournamentScoreIEnumerator(3));
    }

    IEnumerator TournamentScoreIEnumerator(int number)
    {
        // The integer Random.Range excludes its upper bound, so each rival waits 2 to 17 seconds
        // between ticks.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0,16) + 2);
        if(GetActiveTournament() != null)
        {
            if(!IsTournamentOver())
            {
                GetActiveTournament().IncreaseRivalScore(number);
                // The panel is redrawn only while the tournament UI is open, but scores still rise
                // when it is closed.
                if(GetUIManager().tournamentUI.mainPanel.gameObject.activeSelf)
                {
                    GetUIManager().tournamentUI.UpdatePanel();
                }
            }
        }
        // Each run restarts itself, so every rival slot keeps its own endless tick loop for as
        // long as this component runs coroutines.
        StartCoroutine(TournamentScoreIEnumerator(number));
    }

    public void SetNextTournamentNumber(int number)
    {
        GetSaveManager().SaveData("NextTournamentNumber", number);
    }

    public int GetNextTournamentNumber()
    {
        return GetSaveManager().GetSaveData("NextTournamentNumber");
    }

    public void SetTournamentNumber(int number)
    {
        GetSaveManager().SaveData("TournamentNumber", number);
    }

    public int GetTournamentNumber()
    {
        return GetSaveManager().GetSaveData("TournamentNumber");
    }

    public TournamentEntity GetActiveTournament()
    {
        return FindTournamentByID(GetTournamentNumber());
    }
}
