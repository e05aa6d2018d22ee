/*
 * Base class for managers, with empty virtual hooks for setup, reset, per-second work, offline
 * time and achievement checks that subclasses override as needed.
 */
using UnityEngine;

public class Manager : GameClass
{
    public virtual void InitializeManager()
    {

    }

    public virtual void ResetManager()
    {

    }

    public virtual void ActionPerSecond() {

    }

    public virtual void SetOfflineTime(double amount)
    {

    }

    public virtual void CheckForAchievements()
    {

    }
}
