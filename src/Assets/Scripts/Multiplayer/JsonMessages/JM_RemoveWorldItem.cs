/*
 * Lists the integer ids of world items to remove, tagged by MessageType.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_RemoveWorldItem
    {
        public string MessageType = "JM_RemoveWorldItem";
        public List<int> ItemIds;
    }
}
