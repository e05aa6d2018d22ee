/*
 * A thin layer over Unity PlayerPrefs that stores ints, strings and doubles under string keys.
 */
using UnityEngine;
using System;
using System.Globalization;

public class SaveManager : GameClass
{
    public void SaveData(string saveString, int saveValue)
    {
        PlayerPrefs.SetInt(saveString, saveValue);
    }

    public int GetSaveData(string saveString)
    {
        // A missing key reads as 0.
        return PlayerPrefs.GetInt(saveString);
    }

    public void SaveDataDouble(string saveString, double value)
    {
        // Doubles are kept as invariant-culture strings, which keeps their full precision instead
        // of the float precision of SetFloat and avoids locale-specific decimal separators.
        PlayerPrefs.SetString(saveString, value.ToString(CultureInfo.InvariantCulture));
    }

    public double GetSaveDataDouble(string saveString)
    {
        // A missing or empty key reads as 0.
        if (PlayerPrefs.GetString(saveString) == string.Empty)
        {
            return 0;
        }
        return Convert.ToDouble(PlayerPrefs.GetString(saveString), CultureInfo.InvariantCulture);
    }

    public void SaveDataString(string saveString, string saveValue)
    {
        PlayerPrefs.SetString(saveString, saveValue);
    }

    public string GetSaveDataString(string saveString)
    {
        return PlayerPrefs.GetString(saveString);
    }

}
