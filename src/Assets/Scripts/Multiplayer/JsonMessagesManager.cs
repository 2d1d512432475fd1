/*
 * Routes JSON game messages between the local player and the other players. Init must run first,
 * because both sending and receiving go through the stored GameManager. Outgoing JSON goes
 * unchanged to the local player's multiplayer controller. Incoming JSON is parsed into a
 * dictionary, and its MessageType string selects one of nine message kinds. The factory then
 * converts that dictionary into the typed message, and the world-objects creator or the
 * construction manager applies it.
 */
using Assets.Scripts.Controllers;
using static Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Multiplayer.JsonMessages;
using fastJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Multiplayer
{
    public class JsonMessagesManager : MonoBehaviour
    {
        private GameManager _gameManager;

        /// <summary>
        /// Must be called before SendMessageToAll or JsonMessageReceived, since both dereference
        /// the stored GameManager.
        /// </summary>
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        /// <summary>
        /// Passes the JSON through untouched and adds no MessageType, so the serialized message
        /// object must already carry its own.
        /// </summary>
        public void SendMessageToAll(string originalJson)
        {
            _gameManager.Player.LocalMultiplayerController.SendEncryptedJsonMessage(originalJson);
        }

        public void JsonMessageReceived(string receivedJson)
        {
            // The JSON is parsed once into a generic dictionary so that MessageType can be read
            // before the concrete type is known, and the same dictionary is then handed to the
            // factory.
            Dictionary<string, object> parsedMessage = JSON.Instance.Parse(receivedJson) as Dictionary<string, object>;
            var messageType = parsedMessage["MessageType"] as string;

            // These are separate ifs, but one string can equal only one literal, so a known type
            // runs exactly one branch and an unknown type runs none.
            if (messageType == "JM_CreateWorldItem")
            {
                // While multiplayer is not yet ready, the player's world info is cleared before
                // the incoming items are created, so the received batch replaces the local state.
                if (!_gameManager.Player.MultiplayerReady)
                {
                    _gameManager.Player.ClearWorldInfo();
                }

                JM_CreateWorldItem message = JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_CreateWorldItem;
                _gameManager.WorldObjectsCreator.CreateWorldItemIncoming(message);
            }

            if (messageType == "JM_RemoveWorldItem")
            {
                JM_RemoveWorldItem removeWorldItemMessage = JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_RemoveWorldItem;
                _gameManager.WorldObjectsCreator.RemoveWorldItemIncoming(removeWorldItemMessage);
            }

            if (messageType == "JM_CreateConstructions")
            {
                // While multiplayer is not yet ready, a constructions batch first triggers
                // ReceiveWorldInformation on the player, and only then are the map constructions
                // rebuilt from the message.
                if (!_gameManager.Player.MultiplayerReady)
                {
                    _gameManager.Player.ReceiveWorldInformation();
                }

                JM_CreateConstructions createConstructionsMessage =
                    JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_CreateConstructions;
                _gameManager.ConstructionManager.RebuildMapConstructions(createConstructionsMessage);
            }

            if (messageType == "JM_DestroyConstructions")
            {
                JM_DestroyConstructions destroyConstructionsMessage =
                    JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_DestroyConstructions;
                _gameManager.ConstructionManager.DestroyMapConstructions(destroyConstructionsMessage);
            }

            if (messageType == "JM_CreateFoundation")
            {
                JM_CreateFoundation createFoundationMessage =
                    JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_CreateFoundation;
                _gameManager.ConstructionManager.CreateFoundation(createFoundationMessage);
            }

            if (messageType == "JM_CreateConstructionPart")
            {
                JM_CreateConstructionPart createConstructionsPartMessage =
                    JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_CreateConstructionPart;
                _gameManager.ConstructionManager.AddConstructionPart(createConstructionsPartMessage);
            }

            if (messageType == "JM_DestroyConstructionPart")
            {
                JM_DestroyConstructionPart destroyConstructionsPartMessage =
                    JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_DestroyConstructionPart;
                _gameManager.ConstructionManager.DestroyConstructionPart(destroyConstructionsPartMessage);
            }

            if (messageType == "JM_CreateResourceSpawner")
            {
                JM_CreateResourceSpawner createResourceSpawnerMessage = JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_CreateResourceSpawner;
                _gameManager.WorldObjectsCreator.CreateResourceSpawnersIncoming(createResourceSpawnerMessage);
            }

            if (messageType == "JM_RemoveResourceSpawner")
            {
                JM_RemoveResourceSpawner removeResourceSpawnerMessage = JsonMessageFactory.BuildMessageFromJson(parsedMessage) as JM_RemoveResourceSpawner;
                _gameManager.WorldObjectsCreator.RemoveResourceSpawnerIncoming(removeResourceSpawnerMessage);
            }
        }
    }
}
