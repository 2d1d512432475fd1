/*
 * Batches world items to create; CurrentFreeId defaults to -1, and the MessageType string selects
 * the world-item creation handler on receipt.
 */
using System.Collections.Generic;
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_CreateWorldItem
    {
        public string MessageType = "JM_CreateWorldItem";
        public int CurrentFreeId = -1;
        public List<WorldItemCreateCommand> Items;
    }
}
