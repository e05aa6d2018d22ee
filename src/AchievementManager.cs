/*
 * Holds all achievements and caches their claimed, unclaimed and total counts for the UI. It also
 * bridges game progress to Google Play Games through the Prime31 PlayGameServices plugin. Gameplay
 * calls IncreaseAchievementValue, which updates saved progress; the first time a goal is crossed,
 * it shows the completion panel, unlocks the matching Play Games achievement and recounts. The
 * wish to sign in is stored in save data. Failed authentication or sign-out turns it off, and
 * opening leaderboards or achievements while signed out turns it back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class AchievementManager : Manager {
	public Achievement[] allAchievements;
	/// <summary>
	/// Display order used by GetAchievementByOrder; filled by SortList.
	/// </summary>
	public List<Achievement> sortedAchievements = new List<Achievement>();
	/// <summary>
	/// Cached by CalculateNumberOfAchievements; the getters return these values, which stay
	/// unchanged until CheckAchievements runs again.
	/// </summary>
	public int numberOfUnclaimedAchievements;
	public int numberOfAchievements;
	public int numberOfClaimedAchievements;

    private string leaderboardRaiderID = "LEADERBOARD_RAIDER_ID";
    private string leaderboardRelicID = "LEADERBOARD_RELIC_ID";
    private string leaderboardScoreID = "LEADERBOARD_SCORE_ID";
    
	public override void InitializeManager() {
		// Silent authentication is attempted first, then counts are cached, then each leaderboard
		// report is sent; a report is skipped when no user is signed in.
		AuthenticateUser();
		CalculateNumberOfAchievements();
        ReportRaiderLeaderboard();
        ReportRelicLeaderboard();
        ReportScoreLeaderboard();
	}

	public void CalculateNumberOfAchievements() {
		numberOfUnclaimedAchievements = NumberOfUnClaimedAchievements();
		numberOfAchievements = NumberOfTotalAchievements();
		numberOfClaimedAchievements = NumberOfClaimedAchievements();
		// After recounting, the core UI re-evaluates buttons that depend on these counts.
		GetUIManager().coreUI.CheckUnlockableButtons();
	}

	int NumberOfClaimedAchievements() {
		int counter = 0;
		for(int i=0;i<allAchievements.Length;i++) {
			// Each level reached counts as one claimed achievement; e.g. levels 2, 0 and 3 give 5.
			counter+=allAchievements[i].GetLevel();
		}
		return counter;
	}

	int NumberOfUnClaimedAchievements() {
		int counter = 0;
		for(int i=0;i<allAchievements.Length;i++) {
			// Each achievement adds at most one, since only its current level's goal is checked.
			if(allAchievements[i].CheckAchievementGoal()) {
				counter++;
			}
		}
		return counter;
	}

	int NumberOfTotalAchievements() {
		int counter = 0;
		for(int i=0;i<allAchievements.Length;i++) {
			// The total is the sum of every achievement's level count, i.e. its rewardAmount
			// length.
			counter+=allAchievements[i].GetMaxLevel();
		}
		return counter;
	}

	public int GetNumberOfUnclaimedAchievements() {
		return numberOfUnclaimedAchievements;
	}

	public int GetNumberOfTotalAchievements() {
		return numberOfAchievements;
	}

	public int GetNumberOfClaimedAchievements() {
		return numberOfClaimedAchievements;
	}

	public void SortList() {
		// At first, just build the list in the order it is in?
		sortedAchievements.Clear();
		for(int i=0;i<allAchievements.Length;i++) {
			// Copies allAchievements in their existing order, then recounts.
			sortedAchievements.Add(allAchievements[i]);
		}
		CheckAchievements();
	}

	public void CheckAchievements() {
		CalculateNumberOfAchievements();
	}

	// Check for achievement changes
	public void IncreaseAchievementValue(EntityID achievementID, double amount) {
		Achievement achievement = FindAchievementByID(achievementID);
		if( achievement != null) {
			// Store if it was complete before increasing it
			bool complete = achievement.CheckAchievementGoal();
			// Additive achievements accumulate the amount; the others take it as the new absolute
			// progress.
			if(achievement.isAdditive) {
				achievement.IncreaseAchievementProgress(amount);
			} else {
				achievement.SetAchievementProgress(amount);
			}
			// Check if it is now complete
			if(achievement.CheckAchievementGoal() && !complete) {
				// Runs only on the transition from unmet to met, so further increases after the
				// goal is reached never repeat the panel or the unlock. Example: goal 100,
				// progress 90, additive amount 15 gives 105, which crosses the goal here.
				GetUIManager().coreUI.ShowQuestCompletePanel(achievement.GetEntityIcon(),false);
				CompleteAchievement(achievement.GetAchievementString());
				CheckAchievements();
			}
		}
	}

	// Return the achievement by searching via AchivementID
	public Achievement FindAchievementByID (EntityID entityID) {
		for(int i=0;i<allAchievements.Length;i++) {
			// Linear search returning the first match or null; IncreaseAchievementValue ignores a
			// null result.
			if(allAchievements[i].entityID == entityID) {
				return allAchievements[i];
			}
		}
		return null;
	}

	// Check if the quest or any achievemnts are complete
	public bool IsQuestOrAchievementComplete() {
		if(GetNumberOfUnclaimedAchievements() > 0) {
			return true;
		}
		if(GetQuestManager().IsQuestComplete()) {
			return true;
		}

		return false;
	}

public float AchievementsCompletedPercentage(){
	// Example: 6 claimed out of 24 total gives 25.
	return ((float)GetNumberOfClaimedAchievements() / (float)GetNumberOfTotalAchievements())*100;	
}

	// Get the Achievement given the associated number order (which can be modified)
	public Achievement GetAchievementByOrder(int number) {
		// An index at or past Count yields null.
		if(number<sortedAchievements.Count) {
			if(sortedAchievements[number]!=null) {
				return sortedAchievements[number];
			} 
		} 
		return null;
	}

	void OnEnable ()
	{
		// Authentication failure and sign-out both record that the player no longer wants sign-in,
		// so AuthenticateUser skips silent sign-in on later calls; OnDisable removes these
		// handlers.
		GPGManager.authenticationFailedEvent += DontSignInAnymore;
		GPGManager.userSignedOutEvent += DontSignInAnymoreCompleted;
	}

	void OnDisable ()
	{
		GPGManager.authenticationFailedEvent -= DontSignInAnymore;
		GPGManager.userSignedOutEvent -= DontSignInAnymoreCompleted;
	}

	public void DontSignInAnymore(string reason) {
		SetPlayerWantsToSignIn(false);
	}

	public void DontSignInAnymoreCompleted() {
		SetPlayerWantsToSignIn(false);
	}

	public void SignOut() {
		PlayGameServices.signOut();
		SetPlayerWantsToSignIn(false);
	}

	public bool DoesPlayerWantToBeSignedIn() {
		// A stored 0 means the player wants sign-in and 1 means they declined, the same encoding
		// SetPlayerWantsToSignIn writes.
		if(GetSaveManager().GetSaveData("GooglePlaySignIn")==0) {
			return true;
		}
			else {
				return false;
			}
	}

	public void SetPlayerWantsToSignIn(bool state) {
		if(state) {
			GetSaveManager().SaveData("GooglePlaySignIn",0);
		} else {
			GetSaveManager().SaveData("GooglePlaySignIn",1);
		}
	}

	// Signin or prompt the player
	public void AuthenticateUser() {
		// Only try signing in if the player has not aleady stated they don't want to
		if(DoesPlayerWantToBeSignedIn()) {
			PlayGameServices.attemptSilentAuthentication();
		}
	}

    public void ReportRaiderLeaderboard() {
        if(PlayGameServices.isSignedIn()) {
            // The amount is cast to long, dropping any fractional part before submission.
            PlayGameServices.submitScore(leaderboardRaiderID, (long)GetCurrencyManager().GetTotalRaidNumber().GetCurrencyAmount(), string.Empty);
         }
    }

    public void ReportRelicLeaderboard() {
        if(PlayGameServices.isSignedIn()) {
            PlayGameServices.submitScore(leaderboardRelicID, (long)GetUIManager().itemUI.GetItemProgress(), string.Empty);
         }
    }

    public void ReportScoreLeaderboard() {
        if(PlayGameServices.isSignedIn()) {
            PlayGameServices.submitScore(leaderboardScoreID, (long)GetCurrencyManager().GetScore().GetCurrencyAmount(), string.Empty);
         }
    }

	public void ShowLeaderboard() {
		if(PlayGameServices.isSignedIn()) {
			PlayGameServices.showLeaderboards();
		} else {
			// While signed out, this starts interactive sign-in and records that the player wants
			// it, reversing an earlier decline.
			PlayGameServices.authenticate();
			SetPlayerWantsToSignIn(true);
		}
	}
	
	public void ShowAchievements() {
		if(PlayGameServices.isSignedIn()) {
			PlayGameServices.showAchievements();
		} else {
			PlayGameServices.authenticate();
			SetPlayerWantsToSignIn(true);
		}
	}

	public void CompleteAchievement(string achievementID) {
		if(PlayGameServices.isSignedIn()) {
			// Nothing is sent to Play Games when the user is not signed in.
			PlayGameServices.unlockAchievement(achievementID,true);
		}
	}
}
