/*
 * Defines one league tier and runs its rounds. Starting a round shuffles the rival icons into save
 * data and the starting scores into currencies. Rivals then gain score from random ticks or from
 * offline time, each scaled by a per-rival modifier. Slots 0 to 3 are rivals and slot 4 is the
 * player, and all scores live in the currency manager rather than on this object.
 * previousTournament and nextTournament link the tiers so the manager can promote or demote.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentEntity : GameEntity
{
    public double tournamentTime;
    public TournamentEntity previousTournament;
    public TournamentEntity nextTournament;
    public TournamentID tournamentID;
    public Sprite[] tournamentIcons;
    public double[] initialScores;
    public RewardPack[] rewardPacks;

    /// <summary>
    /// Per-rival multipliers for slots 0 to 3 make the rivals grow at different paces; any other
    /// slot gets 0 from GetKingModifier.
    /// </summary>
    const double rival0Modifier = 0.5;
    const double rival1Modifier = 0.6;
    const double rival2Modifier = 0.75;
    const double rival3Modifier = 1;
    const double baseAmountPerSec = 1.5;

    public void AdjustScoresForOffline(double offlineAmount, int number)
    {
        // Example: 600 offline seconds for rival 1 adds 600 × 1.5 × 0.6 = 540 points.
        double newScore = offlineAmount * baseAmountPerSec * GetKingModifier(number);
        GetCurrencyManager().GetTournamentScore(number).AddCurrencyAmount(newScore);
    }

    public bool CanRankUp()
    {
        if(nextTournament != null)
        {
            return true;
        }
        return false;
    }

    public bool CanRankDown()
    {
        if(previousTournament != null)
        {
            return true;
        }
        return false;
    }

    public void StartNewTournament()
    {
        SetIcons();
        SetInitialScores();
        SetTournamentTime();
        GetUIManager().ShowTournamentUI();
    }

    public RewardPack GetRewardPackByNumber(int number)
    {
        return rewardPacks[number];
    }

    public void SetTournamentTime()
    {
        GetCurrencyManager().GetTournamentTime().SetCurrencyAmount(tournamentTime);
    }

    public void SetInitialScores()
    {
        List<double> initialScoreList = new List<double>();
        List<double> randomScores = new List<double>();

        for(int i = 0; i < initialScores.Length; i++)
        {
            initialScoreList.Add(initialScores[i]);
        }

        // Shuffles by repeatedly taking a random remaining entry and removing it, so each starting
        // score goes to exactly one rival; for example {100, 200, 300, 400} might come out as 300,
        // 100, 400, 200.
        while(initialScoreList.Count > 0)
        {
            int randomPick = Random.Range(0, initialScoreList.Count);
            randomScores.Add(initialScoreList[randomPick]);
            initialScoreList.RemoveAt(randomPick);
        }

        for(int i = 0; i < randomScores.Count; i++)
        {
            GetCurrencyManager().GetTournamentScore(i).SetCurrencyAmount(randomScores[i]);
        }   

        // The player's slot and the score currency are zeroed after the loop, so even a fifth
        // entry in initialScores would not give the player a head start.
        GetCurrencyManager().GetTournamentScore(4).SetCurrencyAmount(0);
        GetCurrencyManager().GetScore().SetCurrencyAmount(0);
    }

    public void SetIcons()
    {
        List<int> indexList = new List<int>();
        List<int> randomIndex = new List<int>();

        indexList.Add(0);
        indexList.Add(1);
        indexList.Add(2);
        indexList.Add(3);

        // Uses the same shuffle to produce a permutation of 0 to 3, saved as TournamentIcon0 to
        // TournamentIcon3, so tournamentIcons needs at least four sprites.
        while(indexList.Count > 0)
        {
            int randomPick = Random.Range(0, indexList.Count);
            randomIndex.Add(indexList[randomPick]);
            indexList.RemoveAt(randomPick);
        }

        for(int i = 0; i < randomIndex.Count; i++)
        {
            GetSaveManager().SaveData("TournamentIcon" + i, randomIndex[i]);
        }
    }

    public Sprite GetTournamentSprite(int number)
    {
        // Slot 4 is the player and is drawn with the king's icon rather than a shuffled rival
        // icon.
        if(number == 4)
        {
            return GetEntourageManager().GetKing().GetEntityIcon();
        }
        else
        {
            int iconNumber = GetSaveManager().GetSaveData("TournamentIcon" + number);
            return tournamentIcons[iconNumber];
        }
    }

    public void IncreaseRivalScore(int number)
    {
        // The float Random.Range includes both ends; the ladder gives 250 on about 1% of rolls,
        // 100 on 4%, 50 on 5%, 20 on 15%, 10 on 25% and 1 on the remaining 50%.
        float randomPercent = Random.Range(0f, 100f);
        double rewardAmount = 0;

        if (randomPercent <= 1)
        {
            rewardAmount = 250;
        }
        else if (randomPercent <= 5)
        {
            rewardAmount = 100;
        }
        else if (randomPercent <= 10)
        {
            rewardAmount = 50;
        }
        else if (randomPercent <= 25)
        {
            rewardAmount = 20;
        }
        else if (randomPercent <= 50)
        {
            rewardAmount = 10;
        }
        else
        {
            rewardAmount = 1;
        }

        // Example: a 250 roll for rival 0 becomes 250 × 0.5 = 125, while slot 4 would get 0.
        rewardAmount *= GetKingModifier(number);

        GetCurrencyManager().GetTournamentScore(number).AddCurrencyAmount(rewardAmount);
    }

    public double GetKingModifier(int number)
    {
        double modifier = 0;

        switch (number)
        {
            case 0:
            modifier = rival0Modifier;
            break;
            case 1:
            modifier = rival1Modifier;
            break;
            case 2:
            modifier = rival2Modifier;
            break;
            case 3:
            modifier = rival3Modifier;
            break;
        }

        return modifier;
    }
}
