/*
 * Loads scripted dialogue from a CSV text asset into nested dictionaries keyed by building,
 * conversation type, conversation index and line. It plays ambient conversations in a speech
 * bubble anchored beside the speaking character. A self-restarting coroutine drives playback: each
 * cycle advances one line, fades the bubble in, holds it and fades it out. While idle, the
 * coroutine counts cycles down before picking a new conversation. A conversation is picked only
 * when every speaker resolves to a character who can speak now. Tutorials live in the same data
 * under the Tutorial key, stepped through by UpdateTutorial, with completion stored in save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class ConversationManager : Manager {
	// The text to set
	public Text mainText;

	// Where we should anchor the main text to
	public RectTransform mainTextAnchor;

	// Which conversation entity is speaking (for lining up the conversation
	public ConversationEntity activeConversationEntity;

	// Which conversation are we using
	public int activeConversation;

	// The mutliline conversations stashed in a file (be good to store in JSON, but Unity json support sucks
	Dictionary<string,Dictionary<string,List<List<string[]>>>> conversations = null;

	// Speech bubble image
	public Image speechBubble;
	public Sprite rightImage;
	public Sprite leftImage;

	/// <summary>
	/// Type key of the active conversation, such as Combat, Later, Before, Revolution, Change or
	/// Cutscene; StopConversation clears it.
	/// </summary>
	public string activeConversationType;

	// Counter which iterates through the lines of the conversation
	int conversationProgress;

	// Random number to randomly space out the conversations
	public int nextConversation;

	public TextAsset mainTextFile;
	public Animator speechBubbleAnimator;
	public Animator mainTextAnimator;

	// Tutorial items
	public int excludedNumber = -1;
	/// <summary>
	/// Name of the running tutorial, used as the type key under the Tutorial building key;
	/// tutorials always read conversation 0.
	/// </summary>
	string currentTutorial;
	/// <summary>
	/// Index of the tutorial line being shown.
	/// </summary>
	int currentTutorialProgress;
	const string tutorialSaveString = "Tutorial";
	/// <summary>
	/// Parallel to tutorialSprites: the speaker name at index i selects the sprite at index i.
	/// </summary>
	public string[] tutorialSpriteStrings;
	public Sprite[] tutorialSprites;

	// Get dialog by Building, ConversationType, ConversationNumber and LineNumber
	public string GetDialog(string building, string type, int conversation, int line) {
		// Each stored line is a two-element array with the speaker at index 0 and the dialogue at
		// index 1. A missing key or index throws rather than returning a default.
		return conversations[ building ] [ type ] [ conversation ] [ line ] [ 1 ];
	}

	// Get Speaker by Building, ConversationType, ConversationNumber and LineNumber
	public string GetSpeaker(string building, string type, int conversation, int line) {
		return conversations[ building ] [ type ] [ conversation ] [ line ] [ 0 ];
	}

	// Get length of a conversation by Building, ConversationType and ConversationNumber
	public int GetConversationLength(string building, string type, int conversation) {
		return conversations[building][type][conversation].Count;
	}

	// Get number of conversations in a building 
	public int GetNumConversations(string building, string type) {
		// The only lookup that tolerates missing keys; -1 signals that the building and type have
		// no conversations, which callers treat as nothing to play.
		if(!conversations.ContainsKey(building) || !conversations[building].ContainsKey(type)) return -1;
		return conversations[building][type].Count;
	}

	// Read the conversation file into an associative array / dictionary
	public void ReadFile() {
		if(mainTextFile == null) {
			Debug.Log("No input file specified");
			return;
		}

		conversations = new Dictionary<string, Dictionary<string, List<List<string[]>>>>();

		// Splitting on carriage returns leaves each following line feed at the start of the next
		// line, which the loop removes by dropping each line's first character.
		string[] fileLines = mainTextFile.text.Split('\r');

		// The header must match exactly, otherwise nothing is loaded.
		if( fileLines[0] != "Building,Conversation type,Speaker,Dialogue") {
			Debug.Log("Badly formatted CSV: 1st line not in format expected");
			Debug.Log(fileLines[0]);
			return;
		}

		string currentBuilding = string.Empty;
		string currentType = string.Empty;

		List<string[]> currentConversation = new List<string[]>();

		for(int i=1;i<fileLines.Length; i++) {
			fileLines[i]	= fileLines[i].Substring(1,fileLines[i].Length-1);	

			// A row of three bare commas ends the conversation being collected and files it under
			// the building and type named on its first row.
			if(fileLines[i]==",,,") {
				if(currentBuilding == string.Empty || currentType == string.Empty) {
					Debug.Log("Got to end of conversation without setting a Building and Type");
					Debug.Log(i);
					return;
				}

				// A copy is stored because currentConversation is cleared and reused for the next
				// conversation.
				var currentConversationItem = new List<string[]>(currentConversation);
				if(conversations.ContainsKey( currentBuilding)) {
					// Building found
					if(conversations[currentBuilding].ContainsKey(currentType)) {
						// Conversation type found
						conversations[currentBuilding][currentType].Add(currentConversationItem);
					} else {
						var newList = new List<List<string[]>>();
						newList.Add(currentConversationItem);
						conversations[currentBuilding].Add(currentType,newList);
					}
				} else {
					// Building not found

					List<List<string[]>> conversationsInTheTypeList = new List<List<string[]>>();
					conversationsInTheTypeList.Add(currentConversationItem);

					Dictionary<string,List<List<string[]>>> conversationTypeAssociativeArray = new Dictionary<string, List<List<string[]>>>();
					conversationTypeAssociativeArray.Add(currentType,conversationsInTheTypeList);

					conversations.Add( currentBuilding,conversationTypeAssociativeArray);
				}

				// Reset so the next conversation must name its own building and type.
				currentBuilding = string.Empty;
				currentType = string.Empty;

				currentConversation.Clear();
		} else {
				// The first three fields cannot contain commas; the dialogue field takes the rest
				// of the row, commas included.
				Match m = Regex.Match(fileLines[i], "^([^,]*),([^,]*),([^,]*),(.*)$");
				// m.Groups[0] will contain the entire string matched by the entire regular expression (because there are no named groups)
				if(!m.Success || m.Groups.Count != 5) {
					// A malformed row stops loading, keeping only the conversations filed so far.
					Debug.Log("Couldn't match line");
					Debug.Log(i);
					Debug.Log(fileLines[i]);
					return;
				}

				string building = m.Groups[1].Value;
				string convoType = m.Groups[2].Value;
				string speaker = m.Groups[3].Value;
				string dialog = m.Groups[4].Value;

				// Strips one pair of surrounding double quotes, so quoted dialogue containing
				// commas loads without its quotes; a lone quote character is kept.
				if(dialog.Length > 1 && dialog.Substring(0,1)=="\"" && dialog.Substring(dialog.Length-1,1)=="\"") {
					dialog = dialog.Substring(1,dialog.Length-2);
				}

				// A non-empty building marks a conversation's first row and must carry a type.
				// Rows with an empty building continue the current conversation, and their type
				// column is ignored.
				if(building!=string.Empty) {
					currentBuilding = building;
					if(convoType == string.Empty) {
						Debug.Log("Found a new conversation without a type specified");
						Debug.Log("Building = "+building+" Type = "+convoType+" line # = "+i+" full line = "+fileLines[i]);
						Debug.Log(fileLines[1]);
						Debug.Log(fileLines[i]);
						return;
					} else {
						currentType = convoType;
					}
				}

				// Rows after the last end marker are collected but never filed.
				string[] newDialog = new string[] {speaker,dialog};

				currentConversation.Add(newDialog);
			}
		}
	}

	public string RandomConversationBeforeOrAfter() {
		// Picks the type from current state: Combat during a combat encounter, Later when the
		// building asks for it, and Before otherwise.
		if( GetBuildingManager().IsActiveBuildingCombatEncounter() ) {
			return "Combat";
		} else if( GetActiveBuilding().ShowLaterConvo() ) {
			return "Later";
		} else {
			return "Before";
		}
	}

	public bool AreCutscenesSwitchedOn() {
		// A stored 0 means cutscenes are on and 1 means off, the encoding both switch methods
		// write.
		if(GetSaveManager().GetSaveData("MasterCutscenesOn") == 0) {
			return true;
		} else {
			return false;
		}
	}

	public void ToggleCutscenes() {
		if(AreCutscenesSwitchedOn()) {
			SwitchCutscenesOff();
		} else {
			SwitchCutscenesOn();
		}
	}

	public void SwitchCutscenesOn() {
		GetSaveManager().SaveData("MasterCutscenesOn",0);
	}

	public void SwitchCutscenesOff() {
		GetSaveManager().SaveData("MasterCutscenesOn",1);
	}

	// Return currently active conversation number
	public int GetActiveConversation() {
		return activeConversation;
	}

	public string GetActiveBuildingString() {
		// Revolution conversations are filed under the building key Revolution as well.
		if(activeConversationType == "Revolution") {
			return "Revolution";
		} else {
			return GetActiveBuilding().GetActiveBuildingString();
		}
	}

	// Try show conversation
	public int FindConversation() {
		// Check Revolution first
		if( InRevolution() && GetNumConversations("Revolution","Revolution") !=-1) {
			// Setting this type also makes GetActiveBuildingString return Revolution, so
			// UpdateConversation looks up lines under the same key used to pick the conversation.
			activeConversationType = "Revolution";
			return FindAnEligibleConversation("Revolution", activeConversationType);
		} else if(GetNumConversations( GetActiveBuildingString(), RandomConversationBeforeOrAfter() ) != -1) { 
			activeConversationType = RandomConversationBeforeOrAfter();
			return FindAnEligibleConversation(GetActiveBuildingString(), activeConversationType);		
		}
		
		// -1 means nothing to play, so the idle countdown starts again.
		return -1;
	}

	// Check if a conversation is playable
	public int FindAnEligibleConversation(string buildingID, string typeID) {
		int numConvos = GetNumConversations(buildingID, typeID);

        List<int> listOfNumbers = new List<int>();

        for (int convNum = 0; convNum < numConvos; convNum++)
        {
			int numLines = GetConversationLength(buildingID, typeID, convNum);
			// A conversation qualifies only if every speaker in it resolves and can speak now; a
			// missing building or type yields no candidates and therefore -1.
			bool conversationIsEligible = true;
            for (int lineNum = 0; lineNum < numLines; lineNum++)
            {
                if (!CanConversationEntitySpeak(GetSpeaker(buildingID, typeID, convNum, lineNum)))
                {
					conversationIsEligible = false;
                }
            }

			if(conversationIsEligible) {
				listOfNumbers.Add(convNum);
			}
        }

		return RandomExclude(listOfNumbers);
	}

    // Return a number as random, with a little exclusing, so that later conressations don't get to pop up ocasionally
    int RandomExclude(List<int> listOfNumbers)
    {
        // With no candidates the result is -1; with one, it is returned even if it was just
        // played.
        if (listOfNumbers.Count <= 1)
        {
            return listOfNumbers.Count == 0 ? -1 : listOfNumbers[0];
        }
        else
        {
            // Up to 100 draws try to avoid the last played index. With {0,1,2} and excludedNumber
            // 1 the result is 0 or 2, unless every draw hits 1, after which one unrestricted draw
            // is returned.
            for (int i = 0; i < 100; i++)
            {
                int tempNum = listOfNumbers[Random.Range(0, listOfNumbers.Count)];
                if (tempNum != excludedNumber)
                {
                    return tempNum;
                }
            }
            return listOfNumbers[Random.Range(0, listOfNumbers.Count)];
        }
    }

	// Search the scene in the current building for a ConversationEntity<> with that entityID
	public bool CanConversationEntitySpeak(string entityName) {
		ConversationEntity ce = FindConversationEntity(entityName);
		// An unknown name or absent character counts as unable to speak.
		if(ce==null) {
			return false;
		} else {
			return ce.CanConversationEntitySpeak();
		}
	}

	// Start a conversation UpdateConversation manages the running
	public void StartConversation() {
		// Stopping first resets progress and the countdown, and completes a running cutscene.
		StopConversation();
		activeConversation = FindConversation();
		// Remembering the pick lets RandomExclude avoid it next time; -1 is stored when nothing
		// was found.
		excludedNumber = activeConversation;
		// Stopping every coroutine before starting the loop keeps a single playback loop running.
		StopAllCoroutines();
        StartCoroutine(CoreIEnumerator());
    }

    public void StartChangeConversation() {
		StopConversation();
        
		// Change and Cutscene conversations always play index 0 of their type for the active
		// building.
		activeConversation = 0;
		activeConversationType = "Change";
        StopAllCoroutines();
        StartCoroutine(CoreIEnumerator());
    }

    public void StartCutsceneConversation() {
		StopConversation();
        activeConversation = 0;
        activeConversationType = "Cutscene";

        StopAllCoroutines();
        StartCoroutine(CoreIEnumerator());
    }

    public void StartSpecificConversation(int newConversation) {
		StopConversation();
		Debug.Log(newConversation);
		activeConversation = newConversation;
		activeConversationType = RandomConversationBeforeOrAfter();
		StopAllCoroutines();
		StartCoroutine(CoreIEnumerator());
	}

	public override void InitializeManager() {
		// The dictionary stays null until this runs, so it must precede any conversation or
		// tutorial lookup.
		ReadFile();
		StopConversation();
	}

	void UpdateConversation() {
		// If we have an active set of conversations
		if(GetActiveConversation()!=-1) {
			// Is this conversation finished
			if(conversationProgress < GetConversationLength(GetActiveBuildingString(), activeConversationType, GetActiveConversation())) {
				activeConversationEntity = FindConversationEntity( GetSpeaker(GetActiveBuildingString(), activeConversationType, GetActiveConversation(), conversationProgress) );
				if(activeConversationEntity != null) {
					mainText.text = GetDialog(GetActiveBuildingString(), activeConversationType, GetActiveConversation(), conversationProgress);
					conversationProgress++;
					if(RightSide()) {
						speechBubble.sprite = rightImage;
					} else {
						speechBubble.sprite = leftImage;
					}
				} else {
					// A speaker who cannot be found is skipped and the text stays unchanged.
					conversationProgress++;
				}
			} else {
				StopConversation();
			}

			// Kept at 1 while a conversation plays, so StopConversation's reset decides the next
			// wait.
			nextConversation = 1;
		} else {
			// Idle cycles last about 3.5 seconds each, so a countdown of 9 to 11 waits roughly 31
			// to 38 seconds before the next attempt.
			nextConversation--;
			if(nextConversation<=0) {
				StartConversation();
			}
		}
	}

	public void UpdateSpeechBubble(bool fadeIn) {
		if(fadeIn) {
			// Animator bools change only when the state differs, and the bubble and text always
			// fade together.
			if(!speechBubbleAnimator.GetBool("FadeIn")) {
				speechBubbleAnimator.SetBool("FadeIn", true);
				mainTextAnimator.SetBool("FadeIn", true);
			}
		} else {
			if(speechBubbleAnimator.GetBool("FadeIn")) {
				speechBubbleAnimator.SetBool("FadeIn", false);
				mainTextAnimator.SetBool("FadeIn", false);
			}
		}
	}

	IEnumerator CoreIEnumerator() {
		// One cycle runs update, a 0.25 s wait, fade in, a 3 s hold, fade out, and a 0.25 s wait.
		// It then starts a fresh copy of itself, so the loop runs until StopAllCoroutines.
		UpdateConversation();

		yield return new WaitForSeconds(0.25f);

		if(activeConversation!=-1) {
			UpdateSpeechBubble(true);
		}

		yield return new WaitForSeconds(3f);

		if(activeConversation!=-1) {
			UpdateSpeechBubble(false);
		}

		yield return new WaitForSeconds(0.25f);

		StartCoroutine(CoreIEnumerator());
	}

	public void PressedStopConversationButton() {
		// In cinematic mode the button ends the cinematic instead of the conversation.
		if( GetCinematicManager().InCinematicMode() ) {
			GetCinematicManager().StopCinematicMode();
		} else {
			StopConversation();
		}
	}

	public void StopConversation() {
		activeConversation = -1;
		conversationProgress = 0;
		if(GetBuildingManager().IsActiveBuildingCombatEncounter()) {
			// Random.Range with ints excludes the upper bound, giving 3 or 4 cycles in combat and
			// 9 to 11 otherwise.
			nextConversation = 3 + Random.Range(0,2);
		} else {
			nextConversation = 9 + Random.Range(0,3);
		}
		activeConversationEntity = null;
		// Ending a cutscene conversation, whether it finished or was stopped, completes the
		// cutscene and moves the view and entourage back. Clearing the type afterwards makes this
		// happen once.
		if(activeConversationType == "Cutscene") {
			GetActiveBuilding().CompleteCutscene();
			GetUIManager().MoveToGameEntity();
			GetEntourageManager().MoveEntourage(true);
			GetEntourageManager().UpdateEnemies();
		}
		activeConversationType = string.Empty;
		UpdateSpeechBubble(false);
    }

	// Is the speech bubble of the speaking 
	bool RightSide() {
		// The speaker's x position relative to the active building decides the bubble side.
		if(activeConversationEntity.transform.position.x > GetActiveBuilding().transform.position.x) {
			return true;
		} else {
			return false;
		}
	}

	void LateUpdate() {
		if(activeConversationEntity!=null) {
			if(RightSide()) {
				// Runs after Update, so the text follows the speaker's latest position, offset one
				// unit up and toward the building.
				mainTextAnchor.anchoredPosition = activeConversationEntity.transform.position+new Vector3(-1,1,-1);
			} else {
				mainTextAnchor.anchoredPosition = activeConversationEntity.transform.position+new Vector3(1,1,-1);
			}
		}
	}

	// Return the conversation entity who's ID matches given string
	public ConversationEntity FindConversationEntity(string entityID) {
		// Maps CSV speaker names to scene characters; Villager2 to Villager4 use other-villager
		// slots 0 to 2. An unmatched name or an absent character gives null.
		switch (entityID) {
			case ("Villager1"):
				return GetActiveBuilding().GetVillager();
			case ("Villager2"):
				return GetActiveBuilding().GetOtherVillagers(0);
			case ("Villager3"):
				return GetActiveBuilding().GetOtherVillagers(1);
			case ("Villager4"):
				return GetActiveBuilding().GetOtherVillagers(2);
			case ("Enemy"):
			// Enemy needs a ShowEnemy on the active building and an enemy matching its show ID.
			if(GetActiveBuilding().GetShowEnemy() != null) {
					ShowEnemy se = GetActiveBuilding().GetShowEnemy();
					Enemy enemy = GetEntourageManager().FindEnemyByShowID(se.GetEnemyToShow());

					if(enemy!=null) {
						return enemy.conversationEntity;
					}
				}
				break;
			case ("King"):
				return GetEntourageManager().GetKing().GetConversationEntity();
			case ("Steward"):
				return GetEntourageManager().GetSteward().GetConversationEntity();
			case ("Sneak"):
				return GetEntourageManager().GetSneak().GetConversationEntity();
			case ("PRAgent"):
				return GetEntourageManager().GetPRManager().GetConversationEntity();
			case ("General"):
				return GetEntourageManager().GetMinisterOfInformation().GetConversationEntity();
			case ("Queen"):
				return GetEntourageManager().GetQueen().GetConversationEntity();
			case ("EnemyTroop"):
				if(GetCombatManager().GetRandomEnemyTroop()!=null) {
					return GetCombatManager().GetRandomEnemyTroop().conversationEntity;
				}
				break;
			case ("AllyTroop"):
				if(GetCombatManager().GetRandomAlliedTroop()!=null) {
					return GetCombatManager().GetRandomAlliedTroop().conversationEntity;
				}
				break;
		}
		return null;
	}

	public void UpdateTutorial() {
		currentTutorialProgress++;
		if(currentTutorialProgress>=GetTutorialLength()) {
			CompleteTutorial();
		} else {
			GetUIManager().tutorialUI.UpdatePanel();
		}
	}

	public int GetTutorialLength() {
		return GetConversationLength(tutorialSaveString,currentTutorial,0);
	}

	public void CompleteTutorial() {
		// Saved under Tutorial plus the tutorial name, e.g. TutorialCombat, the key
		// IsTutorialComplete reads.
		GetSaveManager().SaveData(tutorialSaveString+currentTutorial,1);
		GetUIManager().ToggleTutorial(false);
		// Some tutorials chain into a follow-up tutorial text.
		if(currentTutorial == "Initial") {
			GetTutorialTextManager().StartTutorial(TutorialTextID.TapToEarnGold);
			GetUIManager().coreUI.UpdatePanel();
		}
		if(currentTutorial == "NextBuilding") {
			GetTutorialTextManager().StartTutorial(TutorialTextID.PressMoveToNextCity);
		}
		if(currentTutorial == "Combat") {
			GetTutorialTextManager().StartTutorial(TutorialTextID.DeployTroops);
		}
		if(currentTutorial == "Unrest2") {
			GetTutorialTextManager().StartTutorial(TutorialTextID.Unrest);
		}
	}

	public string GetTutorialString() {
		return GetDialog(tutorialSaveString, currentTutorial, 0, currentTutorialProgress);
	}

	public string GetCurrentSpeaker() {
		return GetSpeaker(tutorialSaveString, currentTutorial, 0, currentTutorialProgress);
	}

	public bool TutorialIsKingSpeaking() {
		if(GetCurrentSpeaker()=="King") {
			return true;
		} else {
			return false;
		}
	}

	public override void ShowTutorial(string newTutorialString) {
		// A completed tutorial is never shown again, and starting one resets it to its first line.
		if(!IsTutorialComplete(newTutorialString)) {
			currentTutorial = newTutorialString;
			currentTutorialProgress = 0;
			GetUIManager().ToggleTutorial(true);
			GetUIManager().tutorialUI.UpdatePanel();
		}
	}

	public bool IsTutorialComplete(string newTutorialString) {
		if(GetSaveManager().GetSaveData(tutorialSaveString+newTutorialString)==1) {
			return true;
		}
		
		return false;
	}

	public Sprite GetSpeakerSprite() {
		string currentSpeaker = GetCurrentSpeaker();
		// The first matching speaker name wins; no match gives null.
		for(int i=0;i<tutorialSpriteStrings.Length;i++) {
			if(currentSpeaker == tutorialSpriteStrings[i]) {
				return tutorialSprites[i];
			}
		}
		return null;
	}
}
