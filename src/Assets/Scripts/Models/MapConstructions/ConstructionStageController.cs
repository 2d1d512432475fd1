/*
 * Manages one floor of a foundation with six slots: four walls, a ceiling and stairs. Each slot
 * pairs a BoxCollider, used as a placement target, with the GameObject of the part in it. The
 * methods turn a slot's collider off when the slot fills and back to the construction mode when it
 * empties. SetConstructionPart and PartWasDestroyed fill and empty slots and report each change
 * through OnPartCreatedAction and OnPartDestroyedAction, which the parent foundation forwards.
 * Changes flagged incoming, from other players, are applied without a report. Placing a part on
 * the top stage makes the foundation add the next stage.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionStageController : MonoBehaviour
    {
        /// <summary>
        /// Placement targets, matched by reference in SetConstructionPart and CanPlace to pick a
        /// slot.
        /// </summary>
        public BoxCollider UWallCollider;
        public BoxCollider DWallCollider;
        public BoxCollider LWallCollider;
        public BoxCollider RWallCollider;
        public BoxCollider CeilingCollider;
        public BoxCollider StairsCollider;
        
        /// <summary>
        /// Placed parts; a null or destroyed one means the slot is empty. Each must carry a
        /// ConstructionPartMarker.
        /// </summary>
        public GameObject UWall;
        public GameObject DWall;
        public GameObject LWall;
        public GameObject RWall;
        public GameObject Ceiling;
        public GameObject Stairs;

        /// <summary>
        /// Index in the foundation's stage list; it also sets the stage's height step.
        /// </summary>
        public int StageId;
        
        /// <summary>
        /// Subscribed by the parent foundation in AddStage.
        /// </summary>
        public Action<ConstrPartChangedMessage> OnPartDestroyedAction;
        public Action<ConstrPartChangedMessage> OnPartCreatedAction;
        public ConstructionFoundationController ParentFoundation { get; private set; }

        private ConstructionSquare _parentSquare;

        /// <summary>
        /// Last mode given to UpdateConstructionMode; an emptied slot reopens its collider from it.
        /// </summary>
        private bool _constructionMode;

        /// <summary>
        /// Called by the foundation after it subscribes the actions; stageId is the foundation's
        /// CurrentMaxStage at that moment.
        /// </summary>
        public void Init(ConstructionSquare parentSquare, int stageId, ConstructionFoundationController parentFoundation)
        {
            _parentSquare = parentSquare;
            ParentFoundation = parentFoundation;
            StageId = stageId;
        }

        public void SetConstructionPart(GameObject part, BoxCollider colliderToReplace, bool incoming = false)
        {
            // Throws if the part lacks a ConstructionPartMarker, before any slot changes.
            var itemName = part.GetComponent<ConstructionPartMarker>().ConstructionItemId;
            // The collider picks the slot by reference. The part takes over as target, so the
            // collider is turned off. With incoming set, for a part placed by another player, no
            // message is sent back, but the stage can still grow.
            if (colliderToReplace == UWallCollider)
            {
                UWallCollider.enabled = false;
                UWall = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    // IslandName comes from the loaded scene name; the foundation adds the grid
                    // cell before sending.
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.UWall, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName });
                }
                // Placing a part in any slot of the top stage adds a stage above it.
                CheckMaxStage();
            }
            if (colliderToReplace == DWallCollider)
            {
                DWallCollider.enabled = false;
                DWall = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.DWall, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName });
                }
                CheckMaxStage();
            }
            if (colliderToReplace == LWallCollider)
            {
                LWallCollider.enabled = false;
                LWall = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.LWall, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName });
                }
                CheckMaxStage();
            }
            if (colliderToReplace == RWallCollider)
            {
                RWallCollider.enabled = false;
                RWall = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.RWall, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName });
                }
                CheckMaxStage();
            }
            if (colliderToReplace == CeilingCollider)
            {
                CeilingCollider.enabled = false;
                Ceiling = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.Ceiling, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName });
                }
                CheckMaxStage();
            }
            if (colliderToReplace == StairsCollider)
            {
                StairsCollider.enabled = false;
                Stairs = part;
                if (OnPartCreatedAction != null && incoming == false)
                {
                    OnPartCreatedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.Stairs, StageId = StageId, ItemName = itemName, IslandName = Application.loadedLevelName});
                }
                CheckMaxStage();
            }
            // Init runs whether or not a slot matched; it links the marker to this stage and fixes
            // its maximum HP from its current strength.
            part.GetComponent<ConstructionPartMarker>().Init(this);
        }

        /// <summary>
        /// Adds a stage only when this stage holds a part and is the highest. Example: the first
        /// wall on stage 0 with CurrentMaxStage 0 creates stage 1, while a second wall there finds
        /// CurrentMaxStage 1 and adds nothing.
        /// </summary>
        public void CheckMaxStage()
        {
            if (UWall == null &&
                DWall == null &&
                LWall == null &&
                RWall == null &&
                Ceiling == null && 
                Stairs == null)
            {
                // A stage with no parts never triggers growth, so empty stages are not stacked.
                return;
            }
            
            if (ParentFoundation.CurrentMaxStage == StageId)
            {
                ParentFoundation.AddStage();
            }
        }

        /// <summary>
        /// Only empty slots change; filled slots keep the collider off that placement set.
        /// </summary>
        public void UpdateConstructionMode(bool enableColliders)
        {
            _constructionMode = enableColliders;
            if (!UWall)
            {
                UWallCollider.enabled = enableColliders;
            }
            if (!DWall)
            {
                DWallCollider.enabled = enableColliders;
            }
            if (!LWall)
            {
                LWallCollider.enabled = enableColliders;
            }
            if (!RWall)
            {
                RWallCollider.enabled = enableColliders;
            }
            if (!Ceiling)
            {
                CeilingCollider.enabled = enableColliders;
            }
            if (!Stairs)
            {
                StairsCollider.enabled = enableColliders;
            }
        }

        public bool CanPlace(BoxCollider colliderToPlace)
        {
            // True only for one of this stage's own colliders that is enabled, meaning an empty
            // slot in construction mode; a collider of another stage gives false.
            if(colliderToPlace == UWallCollider && UWallCollider.enabled)
            {
                return true;
            }
            if(colliderToPlace == DWallCollider && DWallCollider.enabled)
            {
                return true;
            }
            if(colliderToPlace == LWallCollider && LWallCollider.enabled)
            {
                return true;
            }
            if(colliderToPlace == RWallCollider && RWallCollider.enabled)
            {
                return true;
            }
            if(colliderToPlace == CeilingCollider && CeilingCollider.enabled)
            {
                return true;
            }
            if(colliderToPlace == StairsCollider && StairsCollider.enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enables colliders for every empty slot in construction mode, and for none outside it.
        /// </summary>
        public void UpdateColliders()
        {
            // Unlike UpdateConstructionMode, this also writes filled slots, turning their
            // colliders off.
            UWallCollider.enabled = UWall == null && _constructionMode;
            DWallCollider.enabled = DWall == null && _constructionMode;
            LWallCollider.enabled = LWall == null && _constructionMode;
            RWallCollider.enabled = RWall == null && _constructionMode;
            CeilingCollider.enabled = Ceiling == null && _constructionMode;
            StairsCollider.enabled = Stairs == null && _constructionMode;
        }

        public void PartWasDestroyed(ConstructionPartMarker part, bool incoming = false)
        {
            // Finds the slot whose part is this object and stops at the first match; a part in no
            // slot changes nothing.
            if (UWall == part.gameObject)
            {
                UWall = null;
                // The emptied slot becomes a target again only in construction mode.
                UWallCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    // The message names only the slot and stage; the foundation adds the grid
                    // cell.
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.UWall, StageId = StageId });
                }
                return;
            }
            if (DWall == part.gameObject)
            {
                DWall = null;
                DWallCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.DWall, StageId = StageId });
                }
                return;
            }
            if (LWall == part.gameObject)
            {
                LWall = null;
                LWallCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.LWall, StageId = StageId });
                }
                return;
            }
            if (RWall == part.gameObject)
            {
                RWall = null;
                RWallCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.RWall, StageId = StageId });
                }
                return;
            }
            if (Ceiling == part.gameObject)
            {
                Ceiling = null;
                CeilingCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.Ceiling, StageId = StageId });
                }
                return;
            }
            if (Stairs == part.gameObject)
            {
                Stairs = null;
                StairsCollider.enabled = _constructionMode;
                if (OnPartDestroyedAction != null && incoming == false)
                {
                    OnPartDestroyedAction(new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.Stairs, StageId = StageId });
                }
                return;
            }
        }

        /// <summary>
        /// Called for each stage when the foundation is destroyed.
        /// </summary>
        public void FoundationDestroyed()
        {
            if (UWall)
            {
                // PartWasDestroyed empties the slot and sends the removal message first. The
                // marker's SelfDestroy then calls PartWasDestroyed again, which finds no slot and
                // does nothing, and drops the part's items.
                var partmarker = UWall.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            if (DWall)
            {
                var partmarker = DWall.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            if (LWall)
            {
                var partmarker = LWall.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            if (RWall)
            {
                var partmarker = RWall.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            if (Ceiling)
            {
                var partmarker = Ceiling.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            if (Stairs)
            {
                var partmarker = Stairs.GetComponent<ConstructionPartMarker>();
                PartWasDestroyed(partmarker);
                partmarker.SelfDestroy();
            }
            // Drops the square reference before the stage object is destroyed.
            _parentSquare = null;
            Destroy(gameObject);
        }

        private void DestroyChildObject(GameObject go)
        {
            Destroy(go);
        }

        /// <summary>
        /// Removes colliders and parts without drops or messages and leaves the slot fields set;
        /// once destruction completes, Unity's null checks treat those objects as empty.
        /// </summary>
        public void Clear()
        {
            if (UWallCollider)
            {
                // Destroys only the collider component; the stage object stays.
                Destroy(UWallCollider);
            }
            if (DWallCollider)
            {
                Destroy(DWallCollider);
            }
            if (LWallCollider)
            {
                Destroy(LWallCollider);
            }
            if (RWallCollider)
            {
                Destroy(RWallCollider);
            }
            if (CeilingCollider)
            {
                Destroy(CeilingCollider);
            }
            if (StairsCollider)
            {
                Destroy(StairsCollider);
            }
            
            
            // The part objects themselves are destroyed, so no marker runs and nothing is dropped.
            if (UWall)
            {
                Destroy(UWall);
            }
            if (DWall)
            {
                Destroy(DWall);
            }
            if (LWall)
            {
                Destroy(LWall);
            }
            if (RWall)
            {
                Destroy(RWall);
            }
            if (Ceiling)
            {
                Destroy(Ceiling);
            }
            if (Stairs)
            {
                Destroy(Stairs);
            }
        }

        /// <summary>
        /// Removes one part because of a remote change: no drops and no message back, then
        /// the colliders of empty slots follow the construction mode.
        /// </summary>
        public void ClearPart(ConstructionPartType partType)
        {
            GameObject part = null;
            // A slot is chosen only when it is filled; an empty slot leaves part null and the call
            // does nothing.
            if (partType == ConstructionPartType.UWall && UWall)
            {
                part = UWall;
            }
            if (partType == ConstructionPartType.DWall && DWall)
            {
                part = DWall;
            }
            if (partType == ConstructionPartType.LWall && LWall)
            {
                part = LWall;
            }
            if (partType == ConstructionPartType.RWall && RWall)
            {
                part = RWall;
            }
            if (partType == ConstructionPartType.Ceiling && Ceiling)
            {
                part = Ceiling;
            }
            if (partType == ConstructionPartType.Stairs && Stairs)
            {
                part = Stairs;
            }

            if (part)
            {
                var marker = part.GetComponent<ConstructionPartMarker>();
                // Passing incoming as true keeps the removal from being echoed back, and Clear
                // then removes the object without drops.
                PartWasDestroyed(marker, true);
                marker.Clear();
                // Resets all six colliders from the slots and the stored mode.
                UpdateColliders();
            }
        }
    }
}
