/*
 * Batches construction squares to create; JsonMessagesManager compares the MessageType string to
 * send it to the construction rebuild handler.
 */
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_CreateConstructions
    {
        public string MessageType = "JM_CreateConstructions";
        public List<ConstructionSquareCreateCommand> Constructions;
    }
}
