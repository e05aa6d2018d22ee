// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an advert is always ready, and
// showing one finishes at once. No advert is shown.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Out.WriteLine("Advert shown: " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
