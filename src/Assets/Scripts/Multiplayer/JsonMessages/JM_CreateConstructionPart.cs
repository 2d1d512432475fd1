/*
 * Batches construction part changes to create; JsonMessagesManager compares the MessageType string
 * to choose the handler for it.
 */
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_CreateConstructionPart
    {
        public string MessageType = "JM_CreateConstructionPart";
        public List<ConstructionPartChangeCommand> ConstructionParts;
    }
}
