/*
 * Lets this conversation entity speak only once its linked Entourage is unlocked, so
 * connectedEntourage must be assigned.
 */
using UnityEngine;

public class EntourageConversationEntity : ConversationEntity
{
    public override bool CanConversationEntitySpeak()
    {
        return connectedEntourage.IsUnlocked();
    }

    public Entourage connectedEntourage;
}
