/*
 * Loads building names, descriptions, costs, gold-per-tap values and unrest values from a CSV text
 * asset into a dictionary keyed by name, and controls travel between the building entities of
 * every city. InitializeManager must run first: it reads the file, sets the start city and
 * building, initializes each city with its index, fills the travellable and questable lists, works
 * out which entries can be visited, and caches the gold-generating buildings that the gold and tap
 * queries use. MoveToBuilding switches the active city and building, moves the camera and
 * entourage, and changes the music. ArrivedAtBuilding then starts a cutscene or conversation
 * coroutine. Both of them stop all running coroutines, so a build sequence or delayed move that is
 * in progress is dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class BuildingManager : Manager
{
	/// <summary>
	/// Set to null when combat music starts in ChangeMusic; nothing else in this class writes it.
	/// </summary>
	public City currentCityForMusic;
	public City[] cities;
	public City activeCity;
	public City startCity;
	public BuildingEntity startBuilding;

	/// <summary>
	/// Every building of every city, in city order and then building order, appended by
	/// SetTravellableCitiesBuilding. Each entry's own travellable flag is decided by
	/// UpdateTravellableCitiesBuilding, so being in this list does not mean a building can be
	/// visited.
	/// </summary>
	public List<BuildingEntity> travellableBuildings = new List<BuildingEntity>();
	public List<City> travellableCities = new List<City>();
	/// <summary>
	/// The questable, non-Portal buildings of cities that were travellable when the lists were
	/// built, kept in the same order. GetFinalQuestableBuilding relies on this order.
	/// </summary>
	public List<BuildingEntity> questableBuildings = new List<BuildingEntity>();

	/// <summary>
	/// Filled by InitializeManager. BestTapBuilding indexes element 0, so the list must not be
	/// empty when it runs.
	/// </summary>
	public List<GoldGenBuildingEntity> allGoldGenBuildings = new List<GoldGenBuildingEntity>();

	public WastelandRewards wastelandReward;

	public SkyManager skyManager;

	public ParticleSystem coinSystem;

	public City[] dominationCities;
	/// <summary>
	/// Cached sum over dominationCities, recomputed only by CalculateDominationAmount.
	/// </summary>
	private float dominationAmount;

	public BuildingOverlay buildingOverlay;

	/// <summary>
	/// Indexed by the currency manager's villager level multiplier, so it needs an entry for every
	/// value that call can return.
	/// </summary>
	public int[] villagerLevelMultiple;

	//building stuff
	public Dictionary<string, Building> buildings;
	/// <summary>
	/// Parsed by ReadFile. Its header must match exactly and each row needs 16 fields.
	/// </summary>
	public TextAsset mainTextFile;

	
	/// <summary>
	/// This and the following getters return an empty string, an empty list or 0 for a name missing
	/// from the dictionary, so a caller cannot tell an unknown building from an empty value. Before
	/// ReadFile has run, the dictionary is null and these lookups throw.
	/// </summary>
	public string getNameBefore (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getNameBefore();
		return string.Empty;
	}
	
	
	public string getNameAfter (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getNameAfter();
		return string.Empty;
	}
	
	public string getDescBefore (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getDescBefore();
		return string.Empty;
	}
	
	
	public string getDescAfter (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getDescAfter();
		return string.Empty;
	}
	
	
	public List<double> getCost (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getCost();
		return (new List<double>());
	}
	
	public List<double> getBaseGoldTap (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getBaseGoldTap();
		return (new List<double>());
	}
	
	public double getUnrestPerBuilding (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getUnrestPerBuilding();
		return 0;
	}
	
	public double getUnrestPerSec (string name) {
		if(buildings.ContainsKey(name)) return buildings[name].getUnrestPerSec();
		return 0;
	}
	
	/// <summary>
	/// Gives 1 to 4 for a loaded building, because ReadFile always adds the first cost and skips
	/// empty optional ones. Gives 0 for an unknown name.
	/// </summary>
	public int getCostCount(string name) {
		return (getCost(name).Count);
	}
	
	/// <summary>
	/// Gives 0 or 5, because ReadFile adds all five gold tap values or none.
	/// </summary>
	public int getBaseGoldTapCount(string name) {
		return (getBaseGoldTap(name).Count);
	}

	/// <summary>
	/// Splits one CSV row on commas that lie outside quotes. Quote characters are kept while
	/// scanning and stripped only from the ends of a finished field. For example, a,"b,c",d gives a
	/// / b,c / d. Doubled quotes inside a quoted field stay doubled. A trailing comma gives a final
	/// empty field.
	/// </summary>
	public string[] splitLine (string line) {
		char[] charArray = line.ToCharArray();
		List<string> fields = new List<string>();
		string thisWord = string.Empty;
		bool insideQuotes = false;
		
		for (int l = 0; l<charArray.Length; l++) {
			if (charArray[l] == ',' && insideQuotes == false) {
				// The length must be over 2, so a field of exactly two quote characters is kept as
				// it is rather than becoming empty.
				if(thisWord.Length>2 && thisWord.Substring(0,1) == "\"" && thisWord.Substring(thisWord.Length-1,1)=="\"") thisWord = thisWord.Substring(1,thisWord.Length-2);
				fields.Add(thisWord);
				thisWord = string.Empty;
			} else {
				thisWord = thisWord + charArray[l];
				if(charArray[l] == '\"'){
					insideQuotes = !insideQuotes;
				}
			}
		}
		if(thisWord.Length>2 && thisWord.Substring(0,1) == "\"" && thisWord.Substring(thisWord.Length-1,1)=="\"") thisWord = thisWord.Substring(1,thisWord.Length-2);
		fields.Add(thisWord);
		return fields.ToArray();
	}
	
	/// <summary>
	/// Any failure (no asset, wrong header, wrong field count, duplicate name) logs and returns.
	/// Rows added before the failing row stay in the dictionary.
	/// </summary>
	public void ReadFile() {
		
		if (mainTextFile == null) { 
			Debug.Log ("No input file specified");
			return;
		}
		buildings = new Dictionary<string, Building>();
		// The text is split only on carriage returns, so with CRLF endings each following line
		// starts with the line feed that the loop strips. With LF-only text the whole file is one
		// line and fails the header check.
		string[] lines = mainTextFile.text.Split('\r');
		if(lines[0] != "Name,NameBefore,DescBefore,NameAfter,DescAfter,Cost1,Cost2,Cost3,Cost4,BaseGoldTap1,BaseGoldTap2,BaseGoldTap3,BaseGoldTap4,BaseGoldTap5,UnrestPerBuilding,UnrestPerSec") {
			Debug.Log("Badly formatted CSV: 1st line not in format expected"+lines[0]);
			return;
		}
		//lineIndex starts at 1 because 0 is just indexing names
		for (int lineIndex = 1; lineIndex<lines.Length; lineIndex++) {
			//the removing of the 1st character shouldn't be necessary
			lines[lineIndex] = lines[lineIndex].Substring(1, lines[lineIndex].Length-1);
			string[] thisLine = splitLine(lines[lineIndex]);
			
			// Matches the 16 columns of the header checked above.
			int requiredEntries=16; //need to increase this if you add to the csv file
			if(thisLine.Length != requiredEntries) {
				Debug.Log("Line " + lineIndex + " doesn't have correct number of elements. Expected " + requiredEntries + " but got " + thisLine.Length);
				for(int i=0; i<thisLine.Length; i++) {
					Debug.Log(thisLine[i]);
				}
				return;
			}
			

			string name = thisLine[0];
			string nameBefore = thisLine[1];
			string descBefore = thisLine[2];
			string nameAfter = thisLine[3];
			string descAfter = thisLine[4];
			string cost0 = thisLine[5];
			string cost1 = thisLine[6];
			string cost2 = thisLine[7];
			string cost3 = thisLine[8];
			string baseGT0 = thisLine[9];
			string baseGT1 = thisLine[10];
			string baseGT2 = thisLine[11];
			string baseGT3 = thisLine[12];
			string baseGT4 = thisLine[13];
			// Invariant culture makes "1.5" parse the same under any device locale. An empty or
			// non-numeric field throws FormatException instead of being logged.
			double unrestPerBuilding = double.Parse(thisLine[14], CultureInfo.InvariantCulture);
			double unrestPerSec = double.Parse(thisLine[15], CultureInfo.InvariantCulture);
			
			List<double> costList = new List<double>();
			// The first cost is required. Later empty costs are skipped without leaving gaps, so
			// costs 10,,30 become the list [10, 30].
			costList.Add(double.Parse(cost0, CultureInfo.InvariantCulture));
			if(cost1!=string.Empty) costList.Add(double.Parse(cost1, CultureInfo.InvariantCulture));
			if(cost2!=string.Empty) costList.Add(double.Parse(cost2, CultureInfo.InvariantCulture));
			if(cost3!=string.Empty) costList.Add(double.Parse(cost3, CultureInfo.InvariantCulture));
			
			List<double> baseGTList = new List<double>();
			
			// Gold tap values are all or nothing, based on the first column. If it has a value,
			// all five must parse.
			if(baseGT0!=string.Empty) {
				baseGTList.Add(double.Parse(baseGT0, CultureInfo.InvariantCulture));
				baseGTList.Add(double.Parse(baseGT1, CultureInfo.InvariantCulture));
				baseGTList.Add(double.Parse(baseGT2, CultureInfo.InvariantCulture));
				baseGTList.Add(double.Parse(baseGT3, CultureInfo.InvariantCulture));
				baseGTList.Add(double.Parse(baseGT4, CultureInfo.InvariantCulture));
			}
			
			// The lists are passed as new copies.
			Building newBuilding = new Building (nameBefore, nameAfter, descBefore, descAfter, new List<double>(costList), new List<double>(baseGTList), unrestPerBuilding, unrestPerSec);
			// The check happens after the Building is built. The first row with a name is kept,
			// and the read stops at the duplicate.
			if(buildings.ContainsKey(name)) {
				Debug.Log("Found duplicate of building " + name + " on line " + lineIndex);
				return;
			}
			buildings.Add(name, newBuilding);
		}
	}

	/// <summary>
	/// Returns the first building in travellableBuildings order that should show the enemy, or
	/// null.
	/// </summary>
	public BuildingEntity FindEnemyOnBuilding(EnemyToShow enemyToShow) {
		for(int i = 0; i<travellableBuildings.Count; i++) {
			if(travellableBuildings[i].ShouldShowEnemy(enemyToShow)) {
				return travellableBuildings[i];
			}

		}
		return null;
	}

	public WastelandRewards GetWastelandRewardBuilding()
	{
		return wastelandReward;
	}

	public void StartBuildSequence()
	{
		GetUIManager().HideEverything();
		// Places the overlay one unit below the active building before the timed steps start.
		buildingOverlay.transform.position = GetActiveBuilding().transform.position - new Vector3(0, 1, 0);
		buildingOverlay.TurnVisible(true);
		StartCoroutine(BuildIEnumerator());
	}

	/// <summary>
	/// Timeline: the overlay is already shown, smoke appears after 1s, the building entity updates
	/// 0.5s later under the smoke, and overlay and smoke go away after another 1s. The UI returns
	/// 1s after that, so 3.5s in total. MoveToBuilding and ArrivedAtBuilding stop all coroutines,
	/// so travelling in this window drops the remaining steps.
	/// </summary>
	private IEnumerator BuildIEnumerator()
	{
		yield return new WaitForSeconds(1);
		buildingOverlay.TurnSmokeVisible(true);
		yield return new WaitForSeconds(.5f);
		GetActiveBuilding().UpdateEntity();
		yield return new WaitForSeconds(1);
		buildingOverlay.TurnVisible(false);
		buildingOverlay.TurnSmokeVisible(false);
		yield return new WaitForSeconds(1);
		// Level 1 means this build was the first, which gets the change conversation and, for the
		// cottage or tavern, the next tutorial steps.
		if(GetActiveBuilding().GetLevel() == 1)
		{
			GetConversationManager().StartChangeConversation();
			GetUIManager().MoveToGameEntity();
			if(GetActiveBuilding().entityID == EntityID.BuildingCottage)
			{
				GetTutorialTextManager().ProgressTutorial(TutorialTextID.TapToEarnGold);
				GetTutorialTextManager().StartTutorial(TutorialTextID.PressUpgradeVillager);
			}
			if(GetActiveBuilding().entityID == EntityID.BuildingTavern)
			{
				ShowTutorial("Unrest2");
			}
		}
		else
		{
			GetUIManager().MoveToGameEntity();
		}


	}
	
	/// <summary>
	/// Resets each city and then recomputes travel flags and domination. The travellable, questable
	/// and gold-gen lists are not rebuilt.
	/// </summary>
	public override void ResetManager() {
		for(int i = 0; i < cities.Length; i++) {
			cities[i].ResetEntity();
		}
		UpdateTravellableCitiesBuilding();
		CalculateDominationAmount();
	}

	public SkyManager GetSkyManager()
	{
		return skyManager;
	}
	
	public bool InTimeWarp() {
		if(GetActiveCity().cityID == CityID.TimeWarp) return true;
		return false;
	}
	
	/// <summary>
	/// Sums the base unrest rate of every city, whether or not it is active.
	/// </summary>
	public double GetBaseUnrestPerSec() {
		double result = 0;
		for(int i = 0; i < cities.Length; i++) {
			result += cities[i].GetBaseUnrestPerSec();
		}
		return result;
	}
	
	
	/// <summary>
	/// Returns a new flattened list in city order, then building order, on each call.
	/// </summary>
	public List<BuildingEntity> GetAllBuildings() {
		List<BuildingEntity> results = new List<BuildingEntity>();
		for(int i = 0; i < cities.Length; i++) {
			for(int j=0; j<cities[i].buildings.Length; j++) {
				results.Add(cities[i].buildings[j]);
			}
			
		}
		return results;
	}

	/// <summary>
	/// Counts only unlocked gold-gen buildings that have a laterVillager.
	/// </summary>
	public int GetVillagerTotalLevels()
	{
		int total = 0;
		for(int i = 0; i < allGoldGenBuildings.Count; i++)
		{
			if(allGoldGenBuildings[i].IsUnlocked() && allGoldGenBuildings[i].laterVillager != null) total += allGoldGenBuildings[i].laterVillager.GetVillagerLevel();
		}

		return total;
	}	

	/// <summary>
	/// Starts from a base of 5 online or 0 offline, then adds each travellable building's rate at
	/// its current level. Two travellable buildings at 3 and 7 give 15 online and 10 offline.
	/// </summary>
	public double GetGoldPerSec(bool offline) {
		double totalGPS = 5f;
		if(offline) totalGPS = 0;

		for(int i = 0; i < allGoldGenBuildings.Count; i++)
		{
			if(allGoldGenBuildings[i].IsCurrentlyTravellable()) totalGPS += allGoldGenBuildings[i].GetGoldPerSec(allGoldGenBuildings[i].GetLevel(), false);
		}

		return totalGPS;
	}

	/// <summary>
	/// Only travellable buildings with a completed combat encounter compete. A strict greater-than
	/// keeps the earlier one on ties. If none qualifies with a positive value, element 0 is
	/// returned whether or not it is eligible.
	/// </summary>
	public GoldGenBuildingEntity BestTapBuilding() {
		double bestGPT = 0;
		int bestTapIndex = 0;
		for(int i = 0; i < allGoldGenBuildings.Count; i++)
		{
			if(allGoldGenBuildings[i].IsCurrentlyTravellable() && allGoldGenBuildings[i].IsCombatEncounterComplete()) 
			{
				double thisGPT = allGoldGenBuildings[i].GetGoldPerTap(allGoldGenBuildings[i].GetLevel(), false);
				if(thisGPT>bestGPT) 
				{
					bestGPT = thisGPT;
					bestTapIndex = i;
				}
			}
		}
		return allGoldGenBuildings[bestTapIndex];
	}

	public List<GoldGenBuildingEntity> GetAllGoldGenBuildings()
	{
		List<BuildingEntity> allBuildings = GetAllBuildings();
		List<GoldGenBuildingEntity> results = new List<GoldGenBuildingEntity>();
		for(int i = 0; i < allBuildings.Count; i++) {
			if(allBuildings[i].GetGoldGenBuilding() != null) results.Add(allBuildings[i].GetGoldGenBuilding());
		}
		return results;
	}

	/// <summary>
	/// Collects the gambling hall villager of each unlocked building that has one, then shuffles
	/// the list.
	/// </summary>
	public List<Villager> GetVillagersForGamblingHall()
	{
		
		List<Villager> results = new List<Villager>();
		for(int i = 0; i < cities.Length; i++) {
			for(int j=0; j<cities[i].buildings.Length; j++) {
				if(cities[i].buildings[j].IsUnlocked() && cities[i].buildings[j].GetVillagerForGamblingHall()!=null)
				{
					results.Add(cities[i].buildings[j].GetVillagerForGamblingHall());
				}
			}
			
		}

		//Shuffle list
	    for (int i = 0; i < results.Count; i++) {
	        Villager temp = results[i];
	        // Unity's integer Random.Range excludes its maximum, so the swap target lies in [i,
	        // Count-1]. This Fisher-Yates pass makes every order equally likely.
	        int randomIndex = Random.Range (i, results.Count);
			results[i] = results[randomIndex];
	        results[randomIndex] = temp;
	    }

		return results;
	}

	/// <summary>
	/// Returns the first uncompleted encounter in city and building order, or null.
	/// </summary>
	public CombatEncounter GetActiveCombatEncounter()
	{
		for(int i = 0; i < cities.Length; i++)
		{
			for(int j = 0; j < cities[i].buildings.Length; j++)
			{
				if(cities[i].buildings[j].GetUncompletedCombatEncounter() != null)
				{
					return cities[i].buildings[j].GetUncompletedCombatEncounter();
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Each city is asked in order and the first match wins.
	/// </summary>
	public BuildingEntity FindBuildingById(EntityID entityID) {
		for(int i = 0; i < cities.Length; i++) {
			if(cities[i].FindBuildingById(entityID) != null) {
				return cities[i].FindBuildingById(entityID);
			}
		}
		return null;
	}

	public City FindCityByID(CityID cityID) {
		for(int i = 0; i < cities.Length; i++) {
			if(cities[i].cityID == cityID) {
				return cities[i];
			}
		}
		return null;
	}

	public bool IsActiveBuildingCombatEncounter()
	{
		// True only when an encounter is active and its linked building has the active building's
		// ID.
		if(GetActiveCombatEncounter() != null && GetActiveCombatEncounter().GetLinkedBuildingEntity().GetEntityID() == GetActiveBuilding().entityID) return true;
		return false;
	}

	public City GetActiveCityFromManager() {
		return activeCity;
	}

	public BuildingEntity GetActiveBuildingFromManager() {
		return GetActiveCity().GetActiveBuildingFromCity();
	}

	public void SetActiveCity(City newCity) {
		activeCity = newCity;
	}

	/// <summary>
	/// The order matters. The CSV is loaded before anything reads it. The start building is set
	/// before cities initialize. The lists are filled before travel flags are computed. The
	/// gold-gen cache is built before achievements are checked.
	/// </summary>
	public override void InitializeManager() {
		ReadFile();
		SetActiveCity(startCity);
		GetActiveCity().SetActiveBuilding(startBuilding);
		for(int i = 0; i < cities.Length; i++) {
			cities[i].InitializeCity(i);
		}
		SetTravellableCitiesBuilding();
		UpdateTravellableCitiesBuilding();
		allGoldGenBuildings = GetAllGoldGenBuildings();
		CheckForAchievements();
	}
	
	/// <summary>
	/// Pushes the new total to the achievement manager and refreshes the currency display.
	/// </summary>
	public void CalculateDominationAmount()
	{
		float newDominationAmount = 0;
		for(int i = 0; i < dominationCities.Length; i++)
		{
			newDominationAmount += dominationCities[i].GetDominationAmount();
		}

		dominationAmount = newDominationAmount;
		GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementTotalControl, dominationAmount);
		GetUIManager().UpdateCurrency();
	}

	public float GetDominationAmount()
	{
		return dominationAmount;
	}

	public void MoveToBuildingDelayed(EntityID entity, float delay)
	{
		StartCoroutine(MoveDelayedIEnumerator(entity, delay));
	}
	
	/// <summary>
	/// After the delay, moves instantly with the entourage also instant.
	/// </summary>
	private IEnumerator MoveDelayedIEnumerator(EntityID entity, float delay) {
		yield return new WaitForSeconds(delay);
		GetBuildingManager().MoveToBuilding(entity, true, true);
	}
	
	public override void CheckForAchievements()
	{
		List<BuildingEntity> allBuildings = GetAllBuildings();
		for(int i = 0; i < allBuildings.Count; i++) {
			allBuildings[i].CheckForAchievements();
		}
	}

	/// <summary>
	/// The lists are appended to, not cleared. InitializeManager calls this once.
	/// </summary>
	public void SetTravellableCitiesBuilding() {
		
		for(int i = 0; i < cities.Length; i++) {
			travellableCities.Add(cities[i]);
		}
		
		for(int i = 0; i < cities.Length; i++) {
			for(int j=0; j<cities[i].buildings.Length; j++) {
				BuildingEntity thisBuilding = cities[i].buildings[j];
				travellableBuildings.Add(thisBuilding);

				// Uses each city's travellable state at the moment this runs.
				if(thisBuilding.IsQuestable() && cities[i].IsTravellable() && thisBuilding.entityID != EntityID.Portal)
				{
					questableBuildings.Add(cities[i].buildings[j]);
				}
			}
			
		}
	}
	
	
	/// <summary>
	/// Offsets from the last reachable questable building. With 5 questable entries and the first 3
	/// travellable, the final index is 2. Offset 1 gives entry 3, offset 3 reaches 5, which equals
	/// Count, so the result is null. Offset -3 gives -1, also null.
	/// </summary>
	public BuildingEntity GetNextQuestableBuilding(int offset) {
		int finalQuestable = GetFinalQuestableBuilding();
		
		if(GetFinalQuestableBuilding() + offset > questableBuildings.Count) return null;
		if(GetFinalQuestableBuilding() + offset < 0) return null;
		if(finalQuestable + offset < questableBuildings.Count) return questableBuildings[finalQuestable + offset];
		return null;
	}
	
	/// <summary>
	/// Returns the index just before the first non-travellable entry. That is -1 if entry 0 is not
	/// travellable, and Count-1 if all are.
	/// </summary>
	public int GetFinalQuestableBuilding() {
		for(int j = 0; j < questableBuildings.Count; j++) 
		{
			if(!questableBuildings[j].IsCurrentlyTravellable()) 
			{
				return j-1;
			}
		}
		return questableBuildings.Count - 1;
	}
	
	/// <summary>
	/// Only major cities that report complete are counted.
	/// </summary>
	public int CountCompletedCities() {
		int total = 0;
		for(int i=0; i < travellableCities.Count; i++) {
			if(travellableCities[i].majorCity && travellableCities[i].IsCityComplete()) total++;
		}
		return total;
	}
	
	/// <summary>
	/// Walks buildings in order. Everything up to and including the first incomplete normal
	/// building is travellable, so the next building to construct can be reached. Later ones are
	/// blocked until a Cottage re-enables travel. An incomplete Portal blocks from itself onward.
	/// Incomplete buildings flagged to ignore travelling until unlocked are never travellable.
	/// Example: A complete, B incomplete, C incomplete gives true, true, false.
	/// </summary>
	public void UpdateTravellableCitiesBuilding() {
		// Never changed, so the test below matches buildings whose IgnoreTravellingUntilUnlocked
		// is true.
		bool lookingForBribed = true;
		bool allowTravel = true;

		if(!travellableBuildings[0].IsBuildingCompleted() && !travellableBuildings[0].IgnoreTravellingUntilUnlocked()) allowTravel = false;
		for(int i = 0; i < travellableBuildings.Count; i++) {
			if(travellableBuildings[i].GetEntityID() == EntityID.BuildingCottage) allowTravel = true;
			if(travellableBuildings[i].GetEntityID() == EntityID.Portal && !travellableBuildings[i].IsBuildingCompleted()) allowTravel = false;
			
			if(travellableBuildings[i].IgnoreTravellingUntilUnlocked() == lookingForBribed && !travellableBuildings[i].IsBuildingCompleted()) 
			{
				travellableBuildings[i].SetCurrentlyTravellable(false);
			}
			else
			{
				travellableBuildings[i].SetCurrentlyTravellable(allowTravel);
			}
			
			if(!travellableBuildings[i].IsBuildingCompleted() && !travellableBuildings[i].IgnoreTravellingUntilUnlocked()) allowTravel = false;
		}
		
		//Update City Map allowing to travel
		allowTravel = true;
		for(int i = 1; i < travellableCities.Count; i++) {
			if(!travellableCities[i].IsCityStarted()) allowTravel = false;
			if(travellableCities[i].cityID == CityID.City1) allowTravel = true;
			travellableCities[i].SetCurrentlyTravellable(allowTravel);
		}
	}
	
	/// <summary>
	/// entityID must match a building in cities. The building's own city becomes active before the
	/// camera and entourage move.
	/// </summary>
	public void MoveToBuilding(EntityID entityID, bool instant, bool entourageInstant) {
		GetUIManager().SetMovingToGameEntity();
		BuildingEntity buildingToMoveTo = FindBuildingById(entityID);
		SetActiveCity(buildingToMoveTo.GetLinkedCity());
		GetActiveCity().SetActiveBuilding(buildingToMoveTo);
		GetCameraManager().MoveMainCamera(buildingToMoveTo.transform.position, instant, 2);
		GetEntourageManager().MoveEntourage(entourageInstant);
		GetEntourageManager().UpdateEnemies();
		GetActiveBuilding().UpdateEntity();
		// Cancels any pending build sequence, delayed move or arrival coroutine.
		StopAllCoroutines();
		GetUIManager().coreUI.SetBuildingText("Travelling...");
		GetConversationManager().StopConversation();
		GetUIManager().coreUI.ShrinkBuildingName();
		if(GetActiveBuilding().ShouldPlayBuildingCutscene())
		{
			GetUIManager().ShowCutsceneUI();
		}
		GetUIManager().coreUI.ShowTutorialText();

		ChangeMusic();
	}

	/// <summary>
	/// Combat music takes priority when the active building hosts the active encounter. If the city
	/// has no music, the current track keeps playing.
	/// </summary>
	public void ChangeMusic() {

		if(IsActiveBuildingCombatEncounter()) {
			GetSoundManager().PlayCombatMusic();
			currentCityForMusic = null;
		} else if(activeCity.cityMusic != null) {
			GetSoundManager().ChangeMusic(activeCity.cityMusic);
		}
	}
	
	
	/// <summary>
	/// Each path cancels any earlier arrival coroutine first, so only one cutscene or conversation
	/// is pending.
	/// </summary>
	public void ArrivedAtBuilding() {

		if(GetActiveBuilding().ShouldPlayBuildingCutscene())
		{
			StopAllCoroutines();
			StartCoroutine(CutsceneIEnumerator());
		}
		else
		{
			StopAllCoroutines();
			StartCoroutine(MoveToBuildingIEnumerator());
		}

		GetUIManager().coreUI.PulseBuildingName();
		GetActiveBuilding().ActionsOnArrival();
		if(GetActiveBuilding().entityID == EntityID.BuildingBribe1) ShowTutorial("Bribe");
		if(GetActiveBuilding().entityID == EntityID.BuildingVillagerLevel1) ShowTutorial("VillagerLevels");
		if(GetActiveBuilding().entityID == EntityID.BuildingTournament && GetTournamentManager().CanStartTournament()) ShowTutorial("Tournament");
	}

	private IEnumerator CutsceneIEnumerator()
	{
		GetUIManager().coreUI.UpdatePanel();
		yield return new WaitForSeconds(2);
		GetConversationManager().StartCutsceneConversation();
	}

	/// <summary>
	/// The panel update and move are skipped while the UI disallows interruption, but the
	/// conversation still starts after 4s.
	/// </summary>
	private IEnumerator MoveToBuildingIEnumerator() {
		if(GetUIManager().AllowInterruption())
		{
			GetUIManager().coreUI.UpdatePanel();
			GetUIManager().MoveToGameEntity();
		}
		yield return new WaitForSeconds(4);
		GetConversationManager().StartConversation();
	}
	
	public void ChangeBuildingByID(EntityID entityID) {
		MoveToBuilding(entityID, false, false);
	}

	//moves onto the next building based on the actions of the active building
	public void MoveToNextBuilding() 
	{
		MoveToNextBuilding(GetActiveBuilding());
	}
	
	/// <summary>
	/// Only a completed building can be left forward. Ignored buildings are skipped by recursion,
	/// but the check at the top of each step means the chain stops at an ignored building that is
	/// not completed. If the next building is the same one, nothing happens.
	/// </summary>
	public void MoveToNextBuilding(BuildingEntity fromBuilding) {
		if(!fromBuilding.IsBuildingCompleted()) return;
		BuildingEntity nextBuilding = fromBuilding.GetNextBuilding();
		if(nextBuilding != null) {
			if(nextBuilding.entityID == EntityID.BuildingWeavers && nextBuilding.GetLevel() == 0)
			{
				GetTutorialTextManager().ProgressTutorial(TutorialTextID.PressMoveToNextCity);
				GetTutorialTextManager().StartTutorial(TutorialTextID.PurchaseNextBuilding);
			}

			if(nextBuilding.entityID == EntityID.BuildingRecruiters && nextBuilding.GetLevel() == 0)
			{
				GetTutorialTextManager().StartTutorial(TutorialTextID.Recruiters);
			}
			
			if(nextBuilding.entityID == EntityID.BuildingWindmill && nextBuilding.GetLevel() == 0)
			{
				GetTutorialTextManager().StartTutorial(TutorialTextID.UpgradeTroops);
			}
			
			if(nextBuilding.IgnoreBuilding()) {
				MoveToNextBuilding(nextBuilding);
			} else if (nextBuilding != fromBuilding) {
				MoveToBuilding(nextBuilding.entityID, false, false);
			}
		}
	}
	
	public void MoveToPreviousBuilding() {
		MoveToPreviousBuilding(GetActiveBuilding());
	}
	
	public void MoveToPreviousBuilding(BuildingEntity fromBuilding) {
		// Moving back is blocked when the previous building exists but is not completed. This
		// check also applies to each ignored building skipped by recursion.
		if(fromBuilding.GetPreviousBuilding() != null && !fromBuilding.GetPreviousBuilding().IsBuildingCompleted()) return;
		BuildingEntity previousBuilding = fromBuilding.GetPreviousBuilding();
		if(previousBuilding != null) {
			if(previousBuilding.IgnoreBuilding()) {
				MoveToPreviousBuilding(previousBuilding);
			} else if (previousBuilding != fromBuilding) {
				MoveToBuilding(previousBuilding.entityID, false, false);
			}
		}
		
	}
	
	public void PressMainButton() {
		GetActiveBuilding().PressCoreButton();
	}

	/// <summary>
	/// At max entity level the villager buys a batch of levels sized by villagerLevelMultiple.
	/// Otherwise it buys a single level.
	/// </summary>
	public void PressVillagerButton() {
		BuildingEntity activeEntity = GetActiveBuilding();
		if(activeEntity != null && activeEntity.GetGoldGenBuilding() != null) 
		{
			if(activeEntity.IsEntityMaxLevel())
			{
				activeEntity.GetGoldGenBuilding().GetVillager().BuyMultipleLevels(villagerLevelMultiple[GetCurrencyManager().GetVillagerLevelMultiplier()]);
			}
			else
			{
				activeEntity.GetGoldGenBuilding().GetVillager().PurchaseVillagerLevel();
			}
			
		}
	}
	
	public void PressLinkedEntityButton(int number) {
		BuildingEntity activeEntity = GetActiveBuilding();
		if(activeEntity != null) {
			activeEntity.PressLinkedEntityButton(number);
		}
	}
	
	public void PressChoiceButton(int number) {
		BuildingEntity activeEntity = GetActiveBuilding();
		if(activeEntity != null) {
			activeEntity.PressChoiceButton(number);
		}
	}

	/// <summary>
	/// With the cooldown, at most one tap per 0.02s gets through. Calls without it bypass the timer
	/// and do not restart it.
	/// </summary>
	public void TapActiveBuilding(bool withCooldown) {
		if(withCooldown)
		{
			if(tapCooldown <= 0) {
				tapCooldown = 0.02f;
			} else {
				return;
			}
		}
		BuildingEntity activeEntity = GetActiveBuilding();
		if(activeEntity != null) {
			activeEntity.TapBuilding();
		}
	}

	private float tapCooldown = 0f;
	/// <summary>
	/// Counts the cooldown down each frame and clamps it at zero.
	/// </summary>
	private void Update() {
		if(tapCooldown > 0) tapCooldown -= Time.deltaTime;
		if(tapCooldown <= 0) tapCooldown = 0;
	}
}
