/*
 * Lets subclasses decide whether they may speak; the base always allows it.
 */
using UnityEngine;

public class ConversationEntity : GameClass
{
    public virtual bool CanConversationEntitySpeak()
    {
        return true;
    }
}
