/*
 * Opens the URL in linkString when its button is pressed.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour
{
    public string linkString;
    public void PressButton()
    {
        Application.OpenURL(linkString);
    }
}
