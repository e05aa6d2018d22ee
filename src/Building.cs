/*
 * Holds one building's text and numbers as passed in: names and descriptions before and after
 * revolution, per-level cost and base gold per tap, and unrest values; the getters hand them back
 * unchanged.
 */
using System.Collections.Generic;

public class Building
{

	string nameBefore;
	string nameAfter;
	string descBefore;
	string descAfter;
    List<double> cost;
    List<double> baseGoldTap;

    double unrestPerBuilding;
    double unrestPerSec;

    #region setup
    public Building(string inNameBefore, string inNameAfter, string inDescBefore, string inDescAfter, List<double> inCost, List<double> inBaseGoldTap, double inUnrestPerBuilding, double inUnrestPerSec)
	{
		nameBefore = inNameBefore;
		nameAfter = inNameAfter;
		descBefore = inDescBefore;
		descAfter = inDescAfter;
		// The lists are stored by reference, so changes made to the lists returned by getCost or
		// getBaseGoldTap show up here too.
		cost = inCost;
		baseGoldTap = inBaseGoldTap;
        this.unrestPerBuilding = inUnrestPerBuilding;
        this.unrestPerSec = inUnrestPerSec;
	}
    #endregion

    #region getters
    public string getNameBefore()
	{
		return nameBefore;
	}
	public string getNameAfter()
	{
		return nameAfter;
	}

	public string getDescBefore()
	{
		return descBefore;
	}
	public string getDescAfter()
	{
		return descAfter;
	}

	public List<double> getCost()
	{
		return cost;
	}

	public List<double> getBaseGoldTap()
	{
		return baseGoldTap;
	}

    public double getUnrestPerBuilding()
    {
        return unrestPerBuilding;
    }

    public double getUnrestPerSec()
    {
        return unrestPerSec;
    }
    #endregion
}
