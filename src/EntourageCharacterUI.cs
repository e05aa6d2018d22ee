/*
 * Shows one entourage's detail screen: its name, long description, bonus total, the active skin's
 * icon and an empower option, plus a scroll list of that entourage's skins. SetActiveEntourage
 * stores the entourage and refills the skin list. UpdatePanel then writes every field and hands
 * the list to the scroll holder, so switching entourage calls the two in that order. Initialize
 * passes the same list object to the scroll holder once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EntourageCharacterUI : UIClass
{
    //Which Entourage we're currently viewing
    public Entourage activeEntourage;

    //Which Entourage scroll panels should show
    private List<GameEntity> gameEntities = new List<GameEntity>();

    public Text entourageName;
    public Image entourageIcon;
    public Text entourageBonus;
    public Text entourageLongDesc;
    public Text empowerDesc;
    public Text empowerCost;
    public Text alreadyEmpowered;
    public Button empowerButton;
    public Transform empowerIcon;
    public UIScrollHolder scrollHolder;

    /// <summary>
    /// Asks for confirmation through the UI manager instead of empowering directly. It does nothing
    /// if no entourage is selected or if that entourage has no empower entity.
    /// </summary>
    public void PressEmpowerButton()
    {
        if (activeEntourage != null)
        {
            if (activeEntourage.empowerEntity != null)
            {
                //Show the player a confirm screen if they want to Empower
                GetUIManager().ShowConfirmMessage(activeEntourage.empowerEntity, ConfirmUIID.Empower);
            }
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        // The list is still empty at this point; SetEntities later clears and refills this same
        // list object rather than replacing it.
        scrollHolder.Initialize(gameEntities);
    }

    public void SetActiveEntourage(Entourage newEntourage)
    {
        activeEntourage = newEntourage;
        SetEntities();
    }

    /// <summary>
    /// A null entourage leaves the list empty, so the scroll panels show nothing.
    /// </summary>
    private void SetEntities()
    {
        //Set the Entourage's Touchscreen Entities to the Scroll Panel
        gameEntities.Clear();

        if(activeEntourage != null)
        {
            for (int i = 0; i < activeEntourage.entoruageSkins.Length; i++)
            {
                gameEntities.Add(activeEntourage.entoruageSkins[i]);
            }
        }
    }

    public override void UpdatePanel()
    {
        // Hidden first so the empowered marker appears only when the branch below finds an empower
        // level above zero, and never carries over from a previously viewed entourage.
        empowerIcon.gameObject.SetActive(false);

        if(activeEntourage != null)
        {
            entourageLongDesc.text = activeEntourage.GetLongDesc();
            entourageName.text = activeEntourage.GetEntityName();
            entourageBonus.text = activeEntourage.GetEntourageTotalString();

            // Without an active skin, the icon keeps whatever sprite it last had.
            if(activeEntourage.GetActiveEntourageSkin() != null)
            {
                entourageIcon.sprite = activeEntourage.GetActiveEntourageSkin().GetEntityIcon();
            }
            

            ResearchEntity empowerEntity = activeEntourage.empowerEntity;

            if(empowerEntity != null)
            {
                //If the investment hasn't been made
                if (empowerEntity.GetLevel() == 0)
                {
                    // Level 0 means not yet empowered: the button is live and the cost shows in
                    // place of the already-empowered label. Any higher level flips all of these
                    // and shows the marker.
                    empowerDesc.text = empowerEntity.GetEntityDesc();
                    empowerButton.interactable = true;
                    empowerCost.text = empowerEntity.GetCostString();
                    alreadyEmpowered.gameObject.SetActive(false);
                    empowerCost.gameObject.SetActive(true);
                }
                else
                {
                    //Once the player makes their choice
                    empowerDesc.text = empowerEntity.GetEntityDesc();
                    empowerButton.interactable = false;
                    alreadyEmpowered.gameObject.SetActive(true);
                    empowerCost.gameObject.SetActive(false);
                    empowerIcon.gameObject.SetActive(true);
                }
            }
        }


        // Runs even when no entourage is set, in which case it pushes the empty list.
        scrollHolder.UpdatePanels(gameEntities);
    }
}
