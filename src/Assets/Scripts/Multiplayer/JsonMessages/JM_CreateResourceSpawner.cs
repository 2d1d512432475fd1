/*
 * Batches resource spawners to create; CurrentFreeId defaults to -1, and the MessageType string
 * selects the spawner-creation handler on receipt.
 */
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_CreateResourceSpawner
    {
        public string MessageType = "JM_CreateResourceSpawner";
        public int CurrentFreeId = -1;
        public List<ResourceSpawnerCreateCommand> Items;
    }
}
