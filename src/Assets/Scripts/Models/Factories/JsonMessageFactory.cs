/*
 * Converts lists of world objects into outgoing multiplayer message objects, and turns parsed
 * incoming JSON back into typed messages. BuildMessage picks the message by its type name and
 * copies the fields of each world item, resource spawner, construction square or part change into
 * the matching command. The caller must pass the payload type that the message expects.
 * BuildMessageFromJson finds the message class from the MessageType entry, and fastJSON fills it
 * from the same dictionary written out as JSON again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Multiplayer.JsonMessages;
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using fastJSON;

namespace Assets.Scripts.Models.Factories
{
    /// <summary>
    /// Turns world objects into the multiplayer messages that describe them, and received JSON
    /// back into the message its MessageType names.
    /// </summary>
    public class JsonMessageFactory
    {
        public object BuildMessage(string type, object payload, object extra = null)
        {
            // extra is used only when it is a boxed int, as the next free id. Anything else, null
            // included, gives -1 for the messages that carry CurrentFreeId.
            int freeId = extra is int ? (int)extra : -1;
            switch (type)
            {
                // Each world item becomes one create command with its position and its Euler
                // rotation in degrees, read at the moment of the call.
                case "JM_CreateWorldItem":
                    return new JM_CreateWorldItem
                    {
                        CurrentFreeId = freeId,
                        Items = ((List<WorldItem>)payload).Select(w => new WorldItemCreateCommand
                        {
                            ItemId = w.ItemType,
                            GlobalItemId = w.GlobalId,
                            ItemAmount = w.Amount,
                            Durability = w.CurrentDurability,
                            PosX = w.transform.position.x,
                            PosY = w.transform.position.y,
                            PosZ = w.transform.position.z,
                            RotX = w.transform.eulerAngles.x,
                            RotY = w.transform.eulerAngles.y,
                            RotZ = w.transform.eulerAngles.z
                        }).ToList()
                    };
                case "JM_RemoveWorldItem":
                    // Removal carries only the global ids of the items.
                    return new JM_RemoveWorldItem { ItemIds = ((List<WorldItem>)payload).Select(w => w.GlobalId).ToList() };
                // Spawners carry what is needed to recreate them elsewhere: the prefab, the
                // resource type as its enum number, the mining step, the amounts and the pose.
                case "JM_CreateResourceSpawner":
                    return new JM_CreateResourceSpawner
                    {
                        CurrentFreeId = freeId,
                        Items = ((List<CraftResourceSpawner>)payload).Select(s => new ResourceSpawnerCreateCommand
                        {
                            GlobalItemId = s.GlobalId,
                            PrefabName = s.PrefabName,
                            ResourceType = (int)s.ResourceType,
                            StepMining = s.StepMining,
                            SelfDestroyWhenEmpty = s.SelfDestroyWhenEmpty,
                            MaxMinedAmount = s.MaxMinedAmount,
                            MinMinedAmount = s.MinMinedAmount,
                            Amount = s.Amount,
                            PosX = s.transform.position.x,
                            PosY = s.transform.position.y,
                            PosZ = s.transform.position.z,
                            RotX = s.transform.eulerAngles.x,
                            RotY = s.transform.eulerAngles.y,
                            RotZ = s.transform.eulerAngles.z
                        }).ToList()
                    };
                case "JM_RemoveResourceSpawner":
                    return new JM_RemoveResourceSpawner { ItemIds = ((List<CraftResourceSpawner>)payload).Select(s => s.GlobalId).ToList() };
                // The destroy command below carries only PosX and PosZ, so those two are all a
                // receiver has to find a square.
                case "JM_CreateConstructions":
                    return new JM_CreateConstructions
                    {
                        Constructions = ((List<ConstructionSquare>)payload).Select(s => new ConstructionSquareCreateCommand
                        {
                            PosX = s.PosX,
                            PosZ = s.PosZ,
                            Height = s.Height,
                            IslandName = s.IslandName,
                            ItemName = s.ItemName,
                            StagesList = s.StagesList
                        }).ToList()
                    };
                case "JM_DestroyConstructions":
                    return new JM_DestroyConstructions
                    {
                        Constructions = ((List<ConstructionSquare>)payload)
                            .Select(s => new ConstructionSquareDestroyCommand { PosX = s.PosX, PosZ = s.PosZ }).ToList()
                    };
                // The foundation message takes a single square, not a list.
                case "JM_CreateFoundation":
                    var square = (ConstructionSquare)payload;
                    return new JM_CreateFoundation { PosX = square.PosX, PosZ = square.PosZ, Height = square.Height, IslandName = square.IslandName };
                case "JM_CreateConstructionPart":
                    // Create and destroy of parts share PartCommands, so both carry the same
                    // fields.
                    return new JM_CreateConstructionPart { ConstructionParts = PartCommands(payload) };
                case "JM_DestroyConstructionPart":
                    return new JM_DestroyConstructionPart { ConstructionParts = PartCommands(payload) };
            }
            // A type name with no case here throws ArgumentException. A payload of the wrong type
            // fails earlier with InvalidCastException from its cast.
            throw new ArgumentException("Unknown message type " + type);
        }

        /// <summary>
        /// ConstructionPart is sent as its enum number, and StageId goes into Stage.
        /// </summary>
        private static List<ConstructionPartChangeCommand> PartCommands(object payload)
        {
            return ((List<ConstrPartChangedMessage>)payload).Select(m => new ConstructionPartChangeCommand
            {
                PosX = m.PosX,
                PosZ = m.PosZ,
                Stage = m.StageId,
                PartId = (int)m.ConstructionPart,
                ItemName = m.ItemName,
                IslandName = m.IslandName
            }).ToList();
        }

        /// <summary>
        /// The class is looked up as the namespace of JM_CreateWorldItem, a dot and MessageType, in
        /// the same assembly. For example, JM_RemoveWorldItem resolves to that class there. A
        /// MessageType with no such class gives null, and a dictionary without MessageType throws
        /// KeyNotFoundException. The round trip through JSON text lets fastJSON do the typed
        /// mapping.
        /// </summary>
        public object BuildMessageFromJson(Dictionary<string, object> parsed)
        {
            var type = typeof(JM_CreateWorldItem).Assembly.GetType(typeof(JM_CreateWorldItem).Namespace + "." + parsed["MessageType"]);
            return type == null ? null : JSON.Instance.ToObject(JSON.Instance.ToJSON(parsed), type);
        }
    }
}
