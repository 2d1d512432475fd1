/*
 * Batches construction part changes to destroy, in the same command shape as part creation, and is
 * told apart only by MessageType.
 */
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_DestroyConstructionPart
    {
        public string MessageType = "JM_DestroyConstructionPart";
        public List<ConstructionPartChangeCommand> ConstructionParts;
    }
}
