/*
 * Places a health bar over a combat entity. AttachCombatEntity picks an offset by side (enemy or
 * not), and LateUpdate keeps the bar on the entity's position every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : ProgressBar
{
    public CombatEntity attachCombatEntity;
    public RectTransform healthBarOffset;

    public void AttachCombatEntity(CombatEntity newCombatEntity)
    {
        attachCombatEntity = newCombatEntity;
        if(attachCombatEntity.enemy == true)
        {
            healthBarOffset.anchoredPosition = new Vector2(-45f, 300f);
        }else
        {
            healthBarOffset.anchoredPosition = new Vector2(-155f, 300f);
        }
        
    }

    /// <summary>
    /// LateUpdate runs after Update, so the bar tracks the entity's final position for the frame;
    /// with no entity attached the bar stays put.
    /// </summary>
    void LateUpdate()
    {
        if(attachCombatEntity != null)
        {
            transform.position = attachCombatEntity.transform.position;    
        }
        
    }
}
