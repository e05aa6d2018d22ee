using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Runs a horizontal carousel with one UIPanel per game entity. BuildPanels lays the panels out in
/// a row inside contentHolder, and a panel is centred by moving contentHolder so that panel sits
/// over centralPoint. FixedUpdate eases contentHolder toward newPosition while a panel is active. A
/// drag clears the active panel so the ease stops, and releasing the drag starts a coroutine that
/// waits in steps scaled to the fling speed, then snaps to the panel nearest the centre.
/// </summary>
public class UIScrollHolder : GameClass
{
    public UIPanel templatePanel;
    public Transform holder;
    public List<UIPanel> uiPanels = new List<UIPanel>();
    public UIPanel activePanel;
    public RectTransform centralPoint;
    public RectTransform contentHolder;
    public ScrollRect activeScrollRect;
    public List<GameEntity> gameEntities = new List<GameEntity>();
    /// <summary>
    /// Target x offset for contentHolder. Both SetSpecificPanel and SetNewPanel set it, and
    /// FixedUpdate eases toward it.
    /// </summary>
    Vector2 newPosition;
    /// <summary>
    /// Makes the first FixedUpdate with an active panel pulse that panel once.
    /// </summary>
    bool initializedButton;


    public void AlterPanelsPositionOverride(float offset, int panelNumber)
    {
        // Shifts only the panels at and after panelNumber. For example, an offset of 100 with
        // panelNumber 2 moves panels 2 and later 100 units right and leaves panels 0 and 1 in
        // place.
        for (int i = panelNumber; i < uiPanels.Count; i++)
        {
            uiPanels[i].GetRectTransform().anchoredPosition = uiPanels[i].GetRectTransform().anchoredPosition + new Vector2(offset, 0.0f);
        }
    }
    public void Initialize(List<GameEntity> newGameEntities)
    {
        SetGameEntities(newGameEntities, false);
    }

    public int GetMaxNumberOfEntities()
    {
        return gameEntities.Count;
    }

    public void BuildPanels()
    {
        // For example, 4 entities 300 apart give entityWidth 1700, a content width of 2300 and a
        // first offset of -850 + 150 + 250 = -450. If each panel reports 300, the panels land at
        // -450, -150, 150 and 450.
        float entityWidth = (GetMaxNumberOfEntities() * templatePanel.distanceBetweenPanels) + 500;

        contentHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, entityWidth + (templatePanel.distanceBetweenPanels * 2));

        float newPanelOffset = (entityWidth / 2) * -1 + (templatePanel.distanceBetweenPanels / 2) + 250.0f;

        if(uiPanels.Count > 0)
        {
            for (int i = 0; i < uiPanels.Count; i++)
            {
                // Old panels are destroyed before the list is cleared, so a rebuild never leaves
                // stale panels under holder.
                Destroy(uiPanels[i].gameObject);
            }
        }

        uiPanels.Clear();

        for (int i = 0; i < GetMaxNumberOfEntities(); i++)
        {
            UIPanel newPanelPrefabOverride = templatePanel;

            // An entity can supply its own panel prefab; otherwise templatePanel is used.
            if(gameEntities[i].GetPanelOverride() != null)
            {
                newPanelPrefabOverride = gameEntities[i].GetPanelOverride();
            }

            UIPanel newPanel = Instantiate(newPanelPrefabOverride);
            newPanel.transform.SetParent(holder);

            RectTransform newRectTransform = newPanel.GetRectTransform();
            newRectTransform.anchoredPosition = new Vector2(newPanelOffset, 0.0f);
            newRectTransform.localScale = new Vector2(1.0f, 1.0f);

            uiPanels.Add(newPanel);
            newPanel.name = "Panel" + i;
            newPanel.SetPanelNumber(i);
            // Each panel's own spacing sets the gap to the next one, so an override prefab with a
            // different spacing moves every later panel.
            newPanelOffset += newPanel.GetDistanceBetweenPanels();
        }

        RefreshPanels();
        if (uiPanels.Count > 0) SetSpecificPanel(0);
    }

    public void SetSpecificPanel(int newPanelNumber)
    {
        SetActivePanel(uiPanels[newPanelNumber]);

        // Centres the panel. With centralPoint at x 0 and the panel at -450, contentHolder moves
        // to 450 at once instead of easing there.
        newPosition = new Vector2(centralPoint.anchoredPosition.x - activePanel.GetRectTransform().anchoredPosition.x, 0.0f);

        contentHolder.anchoredPosition = newPosition;

        for (int i = 0; i < uiPanels.Count; i++)
        {
            // Every panel is shrunk, the active one included, and only the active one is then
            // pulsed back to full size.
            uiPanels[i].Shrink();
        }

        activePanel.Pulse();
    }

    public void SetGameEntities(List<GameEntity> newGameEntities, bool forceRebuild)
    {
        gameEntities = newGameEntities;

        // Without a forced rebuild, panels are rebuilt only when the entity count changes.
        // Otherwise the existing panels are kept and only rebound by RefreshPanels.
        if(forceRebuild)
        {
            BuildPanels();
        }
        else if(gameEntities.Count != uiPanels.Count)
        {
            BuildPanels();
        }
    }

    void RefreshPanels()
    {
        // Assumes there are at least as many panels as entities, which BuildPanels ensures by
        // creating one per entity.
        for (int i = 0; i < GetMaxNumberOfEntities(); i++)
        {
            uiPanels[i].BuildPanel(gameEntities[i]);
        }
    }

    public void UpdatePanels(List<GameEntity> newGameEntities)
    {
        SetGameEntities(newGameEntities, false);
        // Runs even when SetGameEntities has just rebuilt, so a changed count binds the panels
        // twice.
        RefreshPanels();
    }

    private void FixedUpdate()
    {
        // No easing happens while activePanel is null, as during a drag, so FixedUpdate does not
        // fight the ScrollRect.
        if(activePanel != null)
        {
            if(initializedButton == false)
            {
                activePanel.Pulse();
                initializedButton = true;
            }

            // Moves a fixed fraction of the remaining gap each physics step. With a 0.02 s step
            // the factor is 0.1, so each step closes about 10% of the distance left.
            contentHolder.anchoredPosition = Vector2.Lerp(new Vector2(contentHolder.anchoredPosition.x, 0.0f), new Vector2(newPosition.x, 0.0f), (5.0f * Time.fixedDeltaTime));
        }
    }

    int GetClosestPanel()
    {
        // Adding the content offset gives each panel's x as it sits against centralPoint.
        Vector2 contentOffset = contentHolder.anchoredPosition;
        int closestPanelNumber = 0;
        // Needs at least one panel. A tie keeps the lower index because the comparison below is
        // strict.
        float closestDistance = Vector2.Distance(uiPanels[0].GetRectTransform().anchoredPosition + contentOffset, centralPoint.anchoredPosition);

        for (int i = 1; i < uiPanels.Count; i++)
        {
            float newDistance = Vector2.Distance(uiPanels[i].GetRectTransform().anchoredPosition + contentOffset, centralPoint.anchoredPosition);

            if (newDistance < closestDistance)
            {
                closestDistance = newDistance;
                closestPanelNumber = i;
            }
        }

        return closestPanelNumber;
    }

    public void OnDragStart()
    {
        if(activePanel != null)
        {
            activePanel.Shrink();
        }
        // Clearing the active panel stops the FixedUpdate ease, and stopping the coroutines
        // cancels any snap still waiting from an earlier drag.
        SetActivePanel(null);
        StopAllCoroutines();
        activeScrollRect.inertia = true;
    }
    
    public void OnDragEnd()
    {
        StopAllCoroutines();

        int newWaitTime = 0;

        // Fling speed is capped at 10000 either way before the wait is worked out.
        if(activeScrollRect.velocity.x > 10000.0f)
        {
            activeScrollRect.velocity = new Vector2(10000.0f, 0.0f);
        }

        if(activeScrollRect.velocity.x < -10000.0f)
        {
            activeScrollRect.velocity = new Vector2(-10000.0f, 0.0f);
        }

        // The number of 0.15 s waits is the absolute speed divided by 1000, in whole numbers. For
        // example, 12000 is capped to 10000 and gives 10 waits, -3500 gives 3, and anything below
        // 1000 gives 0.
        newWaitTime = (int)activeScrollRect.velocity.x;

        if(activeScrollRect.velocity.x < 0)
        {
            newWaitTime *= -1;
        }

        newWaitTime /= 1000;

        StartCoroutine(DragIEnumerator(newWaitTime));
    }

    IEnumerator DragIEnumerator(int newTime)
    {
        yield return new WaitForSeconds(0.15f);
        // A count of 0 becomes -1 after the first wait, so even a slow release snaps after one
        // 0.15 s delay.
        newTime--;

        int closestPanel = GetClosestPanel();

        if(newTime <= 0)
        {
            SetNewPanel();
        }
        else if(closestPanel == 0 | closestPanel == uiPanels.Count - 1)
        {
            SetNewPanel();
        }
        else
        {
            // Each step starts a new coroutine, and StopAllCoroutines in OnDragStart or OnDragEnd
            // cancels the whole chain.
            StartCoroutine(DragIEnumerator(newTime));
        }
    }

    public void SetNewPanel()
    {
        SetActivePanel(uiPanels[GetClosestPanel()]);
        // Inertia is switched off so the ScrollRect stops coasting while FixedUpdate eases to the
        // chosen panel; OnDragStart switches it back on.
        activeScrollRect.inertia = false;
        activePanel.Pulse();
        newPosition = new Vector2(centralPoint.anchoredPosition.x - activePanel.GetRectTransform().anchoredPosition.x, 0.0f);
    }

    public void SetActivePanel(UIPanel newUIPanel)
    {
        activePanel = newUIPanel;
    }
}
