/*
 * Keeps the list of building squares on a grid of 4-unit cells, together with the foundation
 * controllers spawned for them, and builds, extends or tears down their scene objects from local
 * placement or from network messages. GetConstrItemPos, IsPlaceBusy and PlaceFoundation share one
 * snapping rule that floors a world x/z to its cell origin. RebuildMapConstructions spawns a
 * foundation for each square of the loaded level and then each saved stage part, filling
 * SqToContrLink; AddConstructionPart and DestroyConstructionPart can act only on squares that
 * already have an entry there. Init must run before any foundation is spawned, and
 * RefreshMapConstructions is subscribed to each spawned foundation's OnDestroyAction so that
 * squares flagged as destroyed get dropped.
 */
using System;
using System.Collections.Generic;
using static Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Construction;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Multiplayer.JsonMessages;
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class ConstructionManager : MonoBehaviour
    {
        /// <summary>
        /// Set by Init and handed to every foundation controller in CreateFoundation and
        /// RebuildMapConstructions; it stays null until Init runs.
        /// </summary>
        private GameManager _gameManager;
        /// <summary>
        /// Wood foundation prefab, loaded on the first CreateFoundation call and reused by later
        /// ones.
        /// </summary>
        private GameObject _foundationPrefab;

        /// <summary>
        /// One entry per placed foundation, identified by its cell origin PosX/PosZ; IsPlaceBusy
        /// and GetSquare scan this list in order and stop at the first match.
        /// </summary>
        public List<ConstructionSquare> ConstructionSquares = new List<ConstructionSquare>();

        /// <summary>
        /// Squares created by PlaceFoundation get no entry here, and neither do squares skipped for
        /// another island, so HasStage returns false for them.
        /// </summary>
        public Dictionary<ConstructionSquare, ConstructionFoundationController> SqToContrLink = 
            new Dictionary<ConstructionSquare, ConstructionFoundationController>();

        /// <summary>
        /// Part prefabs keyed by item name; a load that returns null is cached as null too, so
        /// later lookups of that name do not retry the load.
        /// </summary>
        public Dictionary<string, GameObject> ConstructionPrefabsDict = new Dictionary<string, GameObject>();

        /// <summary>
        /// Edge length of a grid cell in world units, used by every snap calculation in this class.
        /// </summary>
        public static float SquareSize = 4f;

        /// <summary>
        /// Must be called before CreateFoundation or RebuildMapConstructions, or controllers are
        /// initialised with a null GameManager.
        /// </summary>
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        /// <summary>
        /// Compares the sample's offset inside its cell, by full 3D distance that includes y,
        /// against each allowed spot of the item, and returns the cell origin plus the nearest
        /// spot's x/z at the sample's height. Example: sample (9.7, 2, 5.1) lies in cell (8, 4)
        /// with offset (1.7, 2, 1.1); spots (2,0,2) and (0,0,0) are about 2.21 and 2.85 away, so
        /// the result is (10, 2, 6). Without spots the result is Vector3.zero.
        /// </summary>
        public static Vector3 GetConstrItemPos(ConstructionItem item, Vector3 samplePos)
        {
            float squareX = Mathf.Floor(samplePos.x);
            // The cell origin floors the division, e.g. x = 9.7 gives 8 and x = -1.5 gives -4.
            squareX = Mathf.Floor(squareX / SquareSize) * SquareSize;
            float squareZ = Mathf.Floor(samplePos.z);
            squareZ = Mathf.Floor(squareZ / SquareSize) * SquareSize;
            // The sample's y is kept in the offset, so it also enters every distance computed
            // below.
            var pos = new Vector3(samplePos.x - squareX, samplePos.y, samplePos.z - squareZ);
            if (item.PositionsInBuildSquare == null || item.PositionsInBuildSquare.Count == 0)
            {
                return Vector3.zero;
            }
            // Seeding with the first spot and replacing only on a strictly smaller distance means
            // the earliest of equally close spots wins.
            Vector3 bestVariant = item.PositionsInBuildSquare[0];
            float distance = (pos - bestVariant).magnitude;
            foreach (var variant in item.PositionsInBuildSquare)
            {
                float newDistance = (pos - variant).magnitude;
                if (newDistance < distance)
                {
                    distance = newDistance;
                    bestVariant = variant;
                }
            }
            // Only x and z come from the chosen spot; the height stays that of the sample.
            var finalPos = new Vector3(squareX + bestVariant.x, samplePos.y, squareZ + bestVariant.z);
            return finalPos;
        }

        /// <summary>
        /// Returns true when any square already sits in the cell that contains samplePos; height is
        /// ignored, so a foundation at any height in that cell makes the place busy.
        /// </summary>
        public bool IsPlaceBusy(Vector3 samplePos)
        {
            float squareX = Mathf.Floor(samplePos.x);
            squareX = Mathf.Floor(squareX / SquareSize) * SquareSize;
            float squareZ = Mathf.Floor(samplePos.z);
            squareZ = Mathf.Floor(squareZ / SquareSize) * SquareSize;
            // The cast is exact because the value is already a floored multiple of SquareSize,
            // e.g. x = -1.5 gives -4.
            int intX = (int) squareX;
            int intZ = (int) squareZ;
            foreach (var square in ConstructionSquares)
            {
                if (square.PosX == intX && square.PosZ == intZ)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a square for the cell containing pos, with pos.y as its height, and returns it
        /// without checking for an existing square there. It creates no scene object and no
        /// SqToContrLink entry.
        /// </summary>
        public ConstructionSquare PlaceFoundation(Vector3 pos, ConstructionItem item)
        {
            float squareX = Mathf.Floor(pos.x);
            squareX = Mathf.Floor(squareX / SquareSize) * SquareSize;
            float squareZ = Mathf.Floor(pos.z);
            squareZ = Mathf.Floor(squareZ / SquareSize) * SquareSize;
            int intX = (int)squareX;
            int intZ = (int)squareZ;

            var construcSquare = new ConstructionSquare();
            construcSquare.SetPosition(intX, intZ);
            construcSquare.Height = pos.y;
            // The level name is what RebuildMapConstructions compares to decide which squares to
            // spawn in the current scene.
            construcSquare.IslandName = Application.loadedLevelName;
            construcSquare.ItemName = item.Name;
            ConstructionSquares.Add(construcSquare);

            return construcSquare;
        }

        /// <summary>
        /// Spawns a foundation for a received message, ignoring a null one. The item is always
        /// WoodFoundation and ItemName is left unset, which a later rebuild also treats as wood.
        /// The message coordinates are used as the cell origin without snapping.
        /// </summary>
        public void CreateFoundation(JM_CreateFoundation message)
        {
            if (message != null)
            {
                var item = new WoodFoundation();
                if (_foundationPrefab == null)
                {
                    var foundPrefabPath = item.ConstructionPrefab;
                    _foundationPrefab = Resources.Load<GameObject>(foundPrefabPath);
                }

                var construcSquare = new ConstructionSquare();
                construcSquare.SetPosition(message.PosX,message.PosZ);
                construcSquare.Height = message.Height;
                construcSquare.IslandName = Application.loadedLevelName;
                // An empty stage list lets a later rebuild loop over this square without reading
                // null.
                construcSquare.StagesList = new List<Dictionary<string, string>>();
                ConstructionSquares.Add(construcSquare);
                var instance = Instantiate(_foundationPrefab, Vector3.zero, Quaternion.identity);
                SqToContrLink[construcSquare] = instance.GetComponent<ConstructionFoundationController>();
                SqToContrLink[construcSquare].Init(construcSquare, _gameManager, item);
                // Lets the controller trigger RefreshMapConstructions, which removes destroyed
                // squares from both collections.
                SqToContrLink[construcSquare].OnDestroyAction += RefreshMapConstructions;
                // Cell origin plus the item's first allowed spot; this needs at least one entry in
                // PositionsInBuildSquare, or the index throws.
                var position = new Vector3(construcSquare.PosX + item.PositionsInBuildSquare[0].x, construcSquare.Height, construcSquare.PosZ + item.PositionsInBuildSquare[0].z);
                instance.transform.localPosition = position;
            }
        }

        /// <summary>
        /// With a message, replaces the square list with the received squares; without one,
        /// rebuilds from the current list. It spawns one foundation per square of the loaded level,
        /// then restores each stage's saved parts in order. Scene objects that already exist are
        /// not removed here.
        /// </summary>
        public void RebuildMapConstructions(JM_CreateConstructions incomingInfo = null)
        {
            if (incomingInfo != null)
            {
                // Received squares get no IslandName, so the island filter below lets all of them
                // through.
                ConstructionSquares = new List<ConstructionSquare>();
                foreach (var contr in incomingInfo.Constructions)
                {
                    var construcSquare = new ConstructionSquare();
                    construcSquare.SetPosition(contr.PosX,contr.PosZ);
                    construcSquare.Height = contr.Height;
                    construcSquare.ItemName = contr.ItemName;
                    construcSquare.StagesList = contr.StagesList;
                    ConstructionSquares.Add(construcSquare);
                }
            }

            // Because the field is public it can be set to null; that case leaves an empty list
            // and spawns nothing.
            if (ConstructionSquares == null)
            {
                ConstructionSquares = new List<ConstructionSquare>();
                return;
            }
            // Each prefab is loaded once per rebuild and shared by all squares of that kind.
            var woodItem = new WoodFoundation();
            GameObject woodPrefab = Resources.Load<GameObject>(woodItem.ConstructionPrefab);
            var stoneItem = new StoneFoundation();
            GameObject stonePrefab = Resources.Load<GameObject>(stoneItem.ConstructionPrefab);
            var brickItem = new BrickFoundation();
            GameObject brickPrefab = Resources.Load<GameObject>(brickItem.ConstructionPrefab);

            foreach (var constructionSquare in ConstructionSquares)
            {
                // The squares of another island stay in the list, and so in the save, but stand there only.
                if (constructionSquare.IslandName != null && constructionSquare.IslandName != Application.loadedLevelName)
                {
                    continue;
                }
                ConstructionItem factoryItem = null;
                GameObject prefab = null;
                // Names are matched exactly; any other or null name falls back to wood.
                if (constructionSquare.ItemName == "Stone Foundation")
                {
                    factoryItem = stoneItem;
                    prefab = stonePrefab;
                }
                else if (constructionSquare.ItemName == "BrickFoundation")
                {
                    factoryItem = brickItem;
                    prefab = brickPrefab;
                }
                else
                {
                    factoryItem = woodItem;
                    prefab = woodPrefab;
                }

                // The foundation is spawned at the origin and moved only after its controller has
                // been initialised.
                var instance = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                SqToContrLink[constructionSquare] = instance.GetComponent<ConstructionFoundationController>();
                SqToContrLink[constructionSquare].Init(constructionSquare, _gameManager, factoryItem);
                SqToContrLink[constructionSquare].OnDestroyAction += RefreshMapConstructions;

                // Same placement rule as CreateFoundation: cell origin plus the first allowed spot
                // of the chosen item.
                var position = new Vector3(constructionSquare.PosX + factoryItem.PositionsInBuildSquare[0].x,
                    constructionSquare.Height,
                    constructionSquare.PosZ + factoryItem.PositionsInBuildSquare[0].z);
                instance.transform.localPosition = position;

                // Entry i of StagesList pairs with StagesControllers[i]; the Count > i checks skip
                // saved stages beyond what the spawned foundation offers.
                int i = 0;
                // Each dictionary maps slot keys to item names, and an empty value means no part.
                // The dictionary indexer throws KeyNotFoundException on an absent key, so every
                // entry must carry all six slot keys.
                foreach (var dict in constructionSquare.StagesList)
                {
                    //Generate LWall
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Lwall])
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Lwall];
                        // Quantity 1 is used only to resolve the name to its ConstructionItem and
                        // that item's prefab paths.
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        // Reuses the variable, which the foundation no longer needs. The part is
                        // recorded on the stage controller and then aligned to the world position
                        // and local rotation of the slot's collider.
                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].LWall = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].LWallCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].LWallCollider.transform.localRotation;
                        // The marker binds the part to its stage and carries the door and window
                        // anchors that AddAdditionalItem looks for.
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }
                    //Generate RWall
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Rwall]) 
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Rwall];
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].RWall = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].RWallCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].RWallCollider.transform.localRotation;
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }
                    //Generate UWall
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Uwall])
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Uwall];
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].UWall = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].UWallCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].UWallCollider.transform.localRotation;
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }
                    //Generate DWall
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Dwall])
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Dwall];
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].DWall = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].DWallCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].DWallCollider.transform.localRotation;
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }
                    //Generate Ceiling
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Ceil]) 
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Ceil];
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].Ceiling = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].CeilingCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].CeilingCollider.transform.localRotation;
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }
                    //Generate Stairs
                    if (!string.IsNullOrEmpty(dict[ConstructionSquare.Stairs])
                        && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        var itemName = dict[ConstructionSquare.Stairs];
                        var partItem = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
                        if (!ConstructionPrefabsDict.ContainsKey(itemName))
                        {
                            var partPrefab = Resources.Load<GameObject>(partItem.ConstructionPrefab);
                            ConstructionPrefabsDict[itemName] = partPrefab;
                        }

                        instance = Instantiate(ConstructionPrefabsDict[itemName], Vector3.zero, Quaternion.identity);
                        SqToContrLink[constructionSquare].StagesControllers[i].Stairs = instance;
                        instance.transform.position = SqToContrLink[constructionSquare].StagesControllers[i].StairsCollider.transform.position;
                        instance.transform.localRotation = SqToContrLink[constructionSquare].StagesControllers[i].StairsCollider.transform.localRotation;
                        var cpm = instance.GetComponent<ConstructionPartMarker>();
                        cpm.Init(SqToContrLink[constructionSquare].StagesControllers[i]);
                        AddAdditionalItem(cpm, partItem.AdditionalItemPrefab);
                    }

                    // Runs after all six slots of stage i have been handled, so the stage
                    // controller sees every restored part of that stage.
                    if (SqToContrLink.ContainsKey(constructionSquare) && SqToContrLink[constructionSquare].StagesControllers.Count > i)
                    {
                        SqToContrLink[constructionSquare].StagesControllers[i].UpdateColliders();
                        SqToContrLink[constructionSquare].StagesControllers[i].CheckMaxStage();
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Each entry is resolved to a square by its cell coordinates; an unknown cell yields null,
        /// which the overload rejects through HasStage. PartId is cast directly to
        /// ConstructionPartType.
        /// </summary>
        public void AddConstructionPart(JM_CreateConstructionPart message)
        {
            foreach (var part in message.ConstructionParts)
            {
                var constSquare = GetSquare(part.PosX, part.PosZ);
                AddConstructionPart(constSquare , part.Stage, part.ItemName, (ConstructionPartType)part.PartId);
            }
        }

        /// <summary>
        /// Does nothing unless the square has a spawned controller with this stage index, the name
        /// is non-empty and resolves to a ConstructionItem, and its prefab loads. Unlike the
        /// rebuild loop, it hands the part to the stage controller through SetConstructionPart
        /// together with the slot's BoxCollider.
        /// </summary>
        public void AddConstructionPart(ConstructionSquare constSquare, int stageId, string itemName, ConstructionPartType partType)
        {
            if (!HasStage(constSquare, stageId) || string.IsNullOrEmpty(itemName))
            {
                return;
            }

            var item = ItemHolderFactory.GetItem(itemName, 1).Item as ConstructionItem;
            if (item == null)
            {
                return;
            }
            if (!ConstructionPrefabsDict.ContainsKey(itemName))
            {
                var partPrefab = Resources.Load<GameObject>(item.ConstructionPrefab);
                ConstructionPrefabsDict[itemName] = partPrefab;
            }
            // A null prefab cached on an earlier call ends here every time, without another load
            // attempt.
            if (ConstructionPrefabsDict[itemName] == null)
            {
                return;
            }

            GameObject placerObj = null;
            var stageController = SqToContrLink[constSquare].StagesControllers[stageId];
            // A part type without a case leaves placerObj null, so nothing is spawned.
            switch (partType)
            {
                case ConstructionPartType.Ceiling:
                    placerObj = stageController.CeilingCollider.gameObject;
                break;
                case ConstructionPartType.DWall:
                    placerObj = stageController.DWallCollider.gameObject;
                break;
                case ConstructionPartType.UWall:
                    placerObj = stageController.UWallCollider.gameObject;
                break;
                case ConstructionPartType.RWall:
                    placerObj = stageController.RWallCollider.gameObject;
                break;
                case ConstructionPartType.LWall:
                    placerObj = stageController.LWallCollider.gameObject;
                break;
                case ConstructionPartType.Stairs:
                    placerObj = stageController.StairsCollider.gameObject;
                break;
            }

            if (placerObj != null)
            {
                var instance = Instantiate(ConstructionPrefabsDict[itemName], placerObj.transform.position,
                    Quaternion.identity);
                var cPM = instance.GetComponent<ConstructionPartMarker>();
                var bCollider = placerObj.GetComponent<BoxCollider>();
                AddAdditionalItem(cPM, item.AdditionalItemPrefab);
                stageController.SetConstructionPart(instance, bCollider, true);
                // Position and rotation are applied last, so the part ends up aligned to the
                // slot's collider.
                instance.transform.position = placerObj.transform.position;
                instance.transform.localRotation = placerObj.transform.localRotation;
            }
        }

        /// <summary>
        /// Resolves squares the same way as the add message; unknown cells and bad stage indices
        /// are skipped through HasStage.
        /// </summary>
        public void DestroyConstructionPart(JM_DestroyConstructionPart message)
        {
            foreach (var part in message.ConstructionParts)
            {
                var constSquare = GetSquare(part.PosX, part.PosZ);
                DestroyConstructionPart(constSquare, part.Stage, (ConstructionPartType)part.PartId);
            }
        }

        /// <summary>
        /// Removal of the part itself is left to the stage controller's ClearPart for the given
        /// slot.
        /// </summary>
        public void DestroyConstructionPart(ConstructionSquare constSquare, int stageId, ConstructionPartType partType)
        {
            if (!HasStage(constSquare, stageId))
            {
                return;
            }
            var stageController = SqToContrLink[constSquare].StagesControllers[stageId];
            stageController.ClearPart(partType);
        }

        /// <summary>
        /// For each received cell, every square at that position is cleared, not just the first,
        /// and its controller too when one exists. The square list itself is not changed here; a
        /// null message does nothing.
        /// </summary>
        public void DestroyMapConstructions(JM_DestroyConstructions incomingInfo = null)
        {
            if (incomingInfo != null)
            {
                foreach (var contr in incomingInfo.Constructions)
                {
                    foreach (var sq in ConstructionSquares)
                    {
                        if (sq.PosX == contr.PosX && sq.PosZ == contr.PosZ)
                        {
                            ConstructionFoundationController controller;
                            // Squares without a spawned controller, such as those of another
                            // island, still get ClearDestroy.
                            if (SqToContrLink.TryGetValue(sq, out controller) && controller != null)
                            {
                                controller.Clear();
                            }
                            sq.ClearDestroy();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-null square with a non-null controller whose stage list is non-null
        /// and contains stageId; with three stages, ids 0 to 2 pass and 3 or -1 fail. Every index
        /// into StagesControllers in the add and destroy paths depends on this check.
        /// </summary>
        private bool HasStage(ConstructionSquare constSquare, int stageId)
        {
            ConstructionFoundationController controller;
            if (constSquare == null || !SqToContrLink.TryGetValue(constSquare, out controller) || controller == null)
            {
                return false;
            }
            return controller.StagesControllers != null && stageId >= 0 && stageId < controller.StagesControllers.Count;
        }

        /// <summary>
        /// Attaches the extra prefab to the marker's door anchor, or to its window anchor when
        /// there is no door anchor; the door wins when both exist. Nothing happens without an
        /// anchor or a prefab name.
        /// </summary>
        private void AddAdditionalItem(ConstructionPartMarker constPartMark, string prefabName)
        {
            if (constPartMark.DoorPlacer != null && !String.IsNullOrEmpty(prefabName))
            {
                var prefab = Resources.Load<GameObject>(prefabName);
                var instance = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                // The child is parented first and its local pose zeroed afterwards, so it sits
                // exactly on the anchor.
                instance.transform.parent = constPartMark.DoorPlacer.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
            }
            //FOR WINDOW GENERATION
            else if(constPartMark.WindowPlacer != null && !String.IsNullOrEmpty(prefabName))
            {
                var prefab = Resources.Load<GameObject>(prefabName);
                var instance = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                instance.transform.parent = constPartMark.WindowPlacer.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// The destroyed squares are collected first because removing items from a List inside its
        /// own foreach throws InvalidOperationException.
        /// </summary>
        public void RefreshMapConstructions()
        {
            var toDestroy = new List<ConstructionSquare>();
            foreach (var cSq in ConstructionSquares)
            {
                if (cSq.IsDestroyed)
                {
                    toDestroy.Add(cSq);
                }
            }
            foreach (var cSq in toDestroy)
            {
                ConstructionSquares.Remove(cSq);
                SqToContrLink.Remove(cSq);
            }
        }

        /// <summary>
        /// Expects cell origins rather than raw world coordinates, e.g. 8 for x = 9.7; returns the
        /// first matching square or null.
        /// </summary>
        public ConstructionSquare GetSquare(int posX, int posZ)
        {
            foreach (var sq in ConstructionSquares)
            {
                if (sq.PosX == posX && sq.PosZ == posZ)
                {
                    return sq;
                }
            }

            return null;
        }
    }
}
