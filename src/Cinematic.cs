/*
 * Holds an ordered set of cinematic states that a caller steps through by index, asking each
 * whether to play and running its process. When the sequence ends, a reset cinematic restarts the
 * game. Otherwise the game moves to the cottage building and starts the "Initial" tutorial, and
 * the music changes in both cases.
 */
using UnityEngine;

public class Cinematic : GameClass 
{
	public bool isReset;
	public CinematicState initialCinematicState;
	public CinematicState[] cinematicStates;

	#region Tutorial Length
	public int GetCinematicLength()
	{
		return cinematicStates.Length;
	}
	#endregion

	public bool ShouldPlayCinematicState(int progress)
	{
		// progress indexes cinematicStates directly, so it must lie between 0 and
		// GetCinematicLength() - 1.
		return cinematicStates [progress].ShouldPlayState ();
	}

	public float PerformCinematicProcess(int progress)
	{
		// Returns whatever float the state's process reports; its meaning is left to the caller.
		return cinematicStates [progress].PerformCinematicProcess ();
	}

	public void OnFinish()
	{
		// isReset chooses between restarting the game and moving to the cottage building with the
		// "Initial" tutorial; both paths then return the UI to the game entity view.
		if (isReset) 
		{
			GetGameManager ().ResetGame ();
			GetUIManager ().MoveToGameEntity ();
		} 
		else 
		{
			GetBuildingManager ().MoveToBuilding (EntityID.BuildingCottage, true, true);
			GetUIManager ().MoveToGameEntity ();
			ShowTutorial ("Initial");
		}

		GetBuildingManager ().ChangeMusic ();
	}
}
