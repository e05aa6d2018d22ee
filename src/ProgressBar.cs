/*
 * Sets a bar's width to the share of progress made, scaled to barlength; the height is kept.
 */
using UnityEngine;

public class ProgressBar : GameClass
{
    public RectTransform progressBar;
    public float barlength;
    public void UpdateProgressBar(double currentProgress, double maxProgress)
    {
        progressBar.sizeDelta = new Vector2(GetProgressPercentage(currentProgress, maxProgress), progressBar.sizeDelta.y);
    }

    /// <summary>
    /// A max of zero gives an empty bar, and any ratio of 1 or more gives a full one. Otherwise the
    /// ratio is rounded to two places: 1 of 3 with barlength 300 gives 0.33 × 300 = 99.
    /// </summary>
    float GetProgressPercentage(double currentProgress, double maxProgress)
    {
        if (maxProgress == 0)
        {
            return 0;
        }

        if ((currentProgress / maxProgress) >= 1)
        {
            return barlength;
        }

        return (float)(System.Math.Round((currentProgress / maxProgress), 2)) * barlength;
    }
}
