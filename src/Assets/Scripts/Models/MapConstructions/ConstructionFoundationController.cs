/*
 * Owns one foundation on the building grid and the vertical stack of stages built on it. Init
 * creates stage 0 from a prefab. Each stage reports placed or removed parts through actions, and
 * this class forwards them as JSON messages to other players when multiplayer is ready. A stage
 * asks for a new stage above it once it gets its first part, so an empty stage stays on top. Hits
 * lower StrengthPoints; at zero the foundation tears down its stages with their drops, drops 80%
 * of its own recipe, broadcasts the removal and marks its ConstructionSquare destroyed.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionFoundationController : MonoBehaviour, IDestructibleThing
    {
        public GameObject ConstrTargetsPrefab;

        /// <summary>
        /// Read by UpdateStageColliders; set it through EnableConstructionMode so the stage
        /// colliders follow.
        /// </summary>
        public bool ConstructionMode;

        public List<ConstructionStageController> StagesControllers;
        
        public ConstructionSquare ConstructionSquare;
        
        /// <summary>
        /// Highest stage id created so far; it starts at -1 so that the first AddStage makes stage
        /// 0.
        /// </summary>
        public int CurrentMaxStage;
        public int CurrentStage;

        public float StrengthPoints;
        private float _maxHp;
        public GameManager GameManager { get; private set; }
        private ConstructionItem _baseItem;

        public Action OnDestroyAction;

        public void Init(ConstructionSquare constSquare, GameManager gameManager, ConstructionItem baseItem)
        {
            GameManager = gameManager;
            _baseItem = baseItem;
            StagesControllers = new List<ConstructionStageController>();
            ConstructionSquare = constSquare;
            // Order matters here. AddStage raises -1 to 0 and builds stage 0, so
            // SetCurrentStage(0) then finds one entry and accepts it. StrengthPoints is read as
            // the maximum only after that.
            CurrentMaxStage = -1;
            AddStage();
            SetCurrentStage(0);
            _maxHp = StrengthPoints;
        }

        public void SendCreateInMPMessage()
        {
            if (GameManager.Player.MultiplayerReady)
            {
                // The ConstructionSquare itself is the payload, carrying the position, island and
                // item name.
                var jsonMessage = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateFoundation", ConstructionSquare);
                var json = fastJSON.JSON.Instance.ToJSON(jsonMessage);
                GameManager.JsonMessagesManager.SendMessageToAll(json);
            }
        }

        public void EnableConstructionMode(bool enable)
        {
            ConstructionMode = enable;
            UpdateStageColliders();
        }

        public void UpdateStageColliders()
        {
            foreach (var constrStageCtrl in StagesControllers)
            {
                if(constrStageCtrl != null)
                    constrStageCtrl.UpdateConstructionMode(ConstructionMode);
            }
        }

        public void SetCurrentStage(int stage)
        {
            // An index at or past the stage count is ignored and leaves CurrentStage unchanged.
            if (StagesControllers.Count > stage)
            {
                CurrentStage = stage;
            }
        }

        public void AddStage()
        {
            CurrentMaxStage++;
            var newTargets = NGUITools.AddChild(gameObject, ConstrTargetsPrefab);
            var newVector = newTargets.transform.localPosition;
            // Each stage sits 4 units above the previous one: stage 2 gets +8 on the prefab's
            // local y.
            newVector.y += CurrentMaxStage * 4.0f;
            newTargets.transform.localPosition = newVector;
            var newStage = newTargets.GetComponent<ConstructionStageController>();
            newStage.OnPartCreatedAction += OnConstructionPartCreated;
            newStage.OnPartDestroyedAction += OnConstructionPartDestroyed;
            newStage.Init(ConstructionSquare, CurrentMaxStage, this);
            StagesControllers.Add(newStage);
        }

        
        public void OnConstructionPartDestroyed(ConstrPartChangedMessage message)
        {
            if (GameManager.Player.MultiplayerReady)
            {
                // Stage messages lack the grid cell, so it is added here, and the message is sent
                // as a one-item list.
                message.PosX = ConstructionSquare.PosX;
                message.PosZ = ConstructionSquare.PosZ;
                var jsonMessage = FactoryManager.JsonMessageFactory.BuildMessage("JM_DestroyConstructionPart", new List<ConstrPartChangedMessage> {message});
                var json = fastJSON.JSON.Instance.ToJSON(jsonMessage);
                GameManager.JsonMessagesManager.SendMessageToAll(json);
            }
        }

        
        public void OnConstructionPartCreated(ConstrPartChangedMessage message)
        {
            if (GameManager.Player.MultiplayerReady)
            {
                message.PosX = ConstructionSquare.PosX;
                message.PosZ = ConstructionSquare.PosZ;
                var jsonMessage = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateConstructionPart", new List<ConstrPartChangedMessage> {message});
                var json = fastJSON.JSON.Instance.ToJSON(jsonMessage);
                GameManager.JsonMessagesManager.SendMessageToAll(json);
            }
        }

        public void Hit(ItemHolder item)
        {
            // A crowbar empties the foundation in one hit; any other item subtracts its
            // DamagePoints.
            if (item.Item.Name == "Crowbar")
            {
                StrengthPoints = 0;
                SelfDestroy();
            }
            else
            {
                StrengthPoints -= item.Item.DamagePoints;
                if (StrengthPoints <= 0)
                {
                    SelfDestroy();
                }
            }
        }
        
        public float GetHp()
        {
            return StrengthPoints;
        }
        public float GetMaxHp()
        {
            return _maxHp;
        }

        public void SelfDestroy()
        {
            // Stages go first, so each placed part drops its own items and sends its own removal
            // message before the foundation's message goes out.
            foreach (var stageController in StagesControllers)
            {
                stageController.FoundationDestroyed();
            }
            foreach (var item in _baseItem.Recipe)
            {
                // Recipe amounts are scaled by 0.8 and floored: 5 gives 4, 1 gives 0.
                var newItem = new ItemHolder(item.Key, Mathf.FloorToInt(item.Value * 0.8f));
                GameManager.WorldObjectsCreator.CreateWorldItem(newItem, transform.position, Vector3.zero, -1);
            }
            if (GameManager.Player.MultiplayerReady)
            {
                var jsonMessage = FactoryManager.JsonMessageFactory.BuildMessage("JM_DestroyConstructions", new List<ConstructionSquare> { ConstructionSquare });
                var json = fastJSON.JSON.Instance.ToJSON(jsonMessage);
                GameManager.JsonMessagesManager.SendMessageToAll(json);
            }
            // Marks the square destroyed so that PrepareToSave skips it from now on.
            ConstructionSquare.Destroy();
            if (OnDestroyAction != null)
            {
                OnDestroyAction();
            }
            // Unity destroys the stage children along with this object, at the end of the frame.
            Object.Destroy(gameObject);
        }

        public void Clear()
        {
            // Removes parts and colliders with no drops and no network messages, and the
            // ConstructionSquare is not marked destroyed.
            foreach (var controller in StagesControllers)
            {
                if(controller != null)
                    controller.Clear();
            }
            Object.Destroy(gameObject);
        }
    }
}
