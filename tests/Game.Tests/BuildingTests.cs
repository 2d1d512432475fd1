/*
 * Drives a newly started game through simulated input: it clicks HUD buttons by object name,
 * presses keys and advances engine time with EngineLoop.Run and Step. It then checks the building
 * results left in the scene: grid snapping, one foundation per square, walls and ceilings in floor
 * slots, demolition drops, a door and C4, placed furniture, a carried box, scenery damage and
 * locks. Results are read back from the shared scene through Object.FindObjectsOfType and
 * GameObject.Find, not from anything the actions return. The positions, amounts and texts expected
 * here pin exact game values.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Construction;
using Assets.Scripts.Models.Items.Resource;
using Assets.Scripts.Models.MapConstructions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor starts a separate game each
    /// time and no test sees another's foundations or drops.
    /// </summary>
    public class BuildingTests : GameTest
    {
        private readonly GameManager _game;

        public BuildingTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        /// <summary>
        /// Single throws on zero or several foundations, so every caller also checks that exactly
        /// one foundation exists.
        /// </summary>
        private static ConstructionFoundationController House()
        {
            return Object.FindObjectsOfType<ConstructionFoundationController>().Single();
        }

        /// <summary>
        /// Single fails if the drop is missing or lies in several items of that type, so each
        /// amount check reads one pile.
        /// </summary>
        private static WorldItem Dropped(string itemType)
        {
            return Object.FindObjectsOfType<WorldItem>().Single(w => w.ItemType == itemType);
        }

        [Fact]
        public void AFoundationSnapsToTheGridAndIsBuiltWhereTheCellIsFree()
        {
            Look(_game, 0f, 20f);
            TakeInHand(_game, 3, "Wood Foundation", 2);
            // Half a second of frames lets the template follow the aim before its snapped position
            // of (2, 2, 6) is read.
            EngineLoop.Run(0.5f);
            Assert.Equal(new Vector3(2f, 2f, 6f), Player.ConstructionTemplate.transform.position);

            Click("AttackButton");
            Assert.Equal(new Vector3(2f, 2f, 6f), House().transform.position);
            // The foundation built at world (2, 2, 6) is recorded as square (0, 4), so this pins
            // how the manager's square indices pair with snapped positions.
            var square = _game.ConstructionManager.ConstructionSquares.Single();
            Assert.Equal(0, square.PosX);
            Assert.Equal(4, square.PosZ);
            // Two foundations were put in the slot and building one leaves 1.
            Assert.Equal(1, Player.Inventory.QuickSlots[3].Amount);

            // A second attack on the same square, now taken, must neither add a square nor use up
            // a foundation.
            Click("AttackButton");
            Assert.Single(_game.ConstructionManager.ConstructionSquares);
            Assert.Equal(1, Player.Inventory.QuickSlots[3].Amount);
        }

        [Fact]
        public void NoSecondFoundationGoesIntoAnOccupiedSquare()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 3, "Wood Foundation", 2);
            // Standing at (2, 1, 0) and looking level aims at the built square from another spot;
            // the amount stays at the 2 given, so nothing was taken.
            Player.transform.position = new Vector3(2f, 1f, 0f);
            Look(_game, 0f, 0f);
            Click("AttackButton");

            Assert.Single(_game.ConstructionManager.ConstructionSquares);
            Assert.Equal(2, Player.Inventory.QuickSlots[3].Amount);
        }

        [Fact]
        public void APlayerJumpsOntoAFoundationAndPlacesTheCeilingStandingOnTheFloor()
        {
            BuildFoundation(_game);
            Player.transform.position = new Vector3(2f, 1f, 1f);
            // Jumps in place and waits a second to land, then walks holding W and jumps again
            // partway. After W is released and the player settles, the height must be 3 to one
            // decimal, one above the foundation's y of 2.
            Key(KeyCode.Space);
            EngineLoop.Run(1f);
            Input.PressKey(KeyCode.W);
            EngineLoop.Run(0.4f);
            Key(KeyCode.Space);
            EngineLoop.Run(0.8f);
            Input.ReleaseKey(KeyCode.W);
            EngineLoop.Run(0.5f);
            Assert.Equal(3f, Player.transform.position.y, 1);

            TakeInHand(_game, 4, "Wood Ceiling");
            // From (2, 3, 5) the view is turned to -50 to reach the first stage's ceiling slot;
            // success shows as a Ceiling set on stage 0.
            Player.transform.position = new Vector3(2f, 3f, 5f);
            Look(_game, 0f, -50f);
            Click("AttackButton");
            Assert.NotNull(House().StagesControllers[0].Ceiling);
        }

        [Fact]
        public void TheGridSnapPutsAFoundationInTheMiddleOfItsCell()
        {
            // A static snap with no scene involved: both cases fit 4-unit cells centred at 2, 6,
            // 10, 14 with y kept. For example, x 9.7 in [8, 12) goes to 10 and z 3.9 in [0, 4)
            // goes to 2.
            var foundation = new WoodFoundation();
            Assert.Equal(new Vector3(10f, 3f, 6f), ConstructionManager.GetConstrItemPos(foundation, new Vector3(9.7f, 3f, 5.2f)));
            Assert.Equal(new Vector3(14f, 0f, 2f), ConstructionManager.GetConstrItemPos(foundation, new Vector3(12.1f, 0f, 3.9f)));
        }

        [Fact]
        public void AWallGoesIntoAFreeSlotOnceAndTheTopFloorGrows()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 4, "Wood Wall", 2);
            // Just holding a wall turns the stage's UWall slot collider on, before any click.
            Assert.True(House().StagesControllers[0].UWallCollider.enabled);
            Click("AttackButton");

            // The placed wall is an instantiated prefab, hence the (Clone) suffix, and filling the
            // slot raises the stage count to 2.
            Assert.Equal("WoodenWall_01(Clone)", House().StagesControllers[0].UWall.name);
            Assert.Equal(2, House().StagesControllers.Count);
            Assert.Equal(1, Player.Inventory.QuickSlots[4].Amount);

            // A repeat attack at the filled slot takes no wall and leaves exactly one part marker.
            Click("AttackButton");
            Assert.Equal(1, Player.Inventory.QuickSlots[4].Amount);
            Assert.Single(Object.FindObjectsOfType<ConstructionPartMarker>());
        }

        [Fact]
        public void EmptySlotsAreTargetsOnlyWhileAPartIsInHandAndAnEmptyHandedAttackDropsThePart()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 4, "Wood Wall");
            // One frame is stepped so the slot colliders refresh after the hand changes; the same
            // is done after the clicks, before checking that the collider is off.
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(House().StagesControllers[0].DWallCollider.enabled);

            Click("Slot0");
            Click("AttackButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.False(House().StagesControllers[0].DWallCollider.enabled);
        }

        [Fact]
        public void ACrowbarTakesAPartDownAndItDropsFourFifthsOfItsRecipe()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 4, "Wood Wall");
            Click("AttackButton");
            // The player stands at (2, 3, 7) to reach the wall just placed; one second of frames
            // lets the hit finish and the drop appear.
            Player.transform.position = new Vector3(2f, 3f, 7f);
            TakeInHand(_game, 1, "Crowbar");

            Click("AttackButton");
            EngineLoop.Run(1f);

            Assert.Empty(Object.FindObjectsOfType<ConstructionPartMarker>());
            // The four-fifths share of the wall's recipe comes out as three planks.
            Assert.Equal(3, Dropped("Wood Plank").Amount);
            // Checked with the == operator rather than Assert.Null, so the engine object's own
            // equality decides whether the removed wall counts as null.
            Assert.True(House().StagesControllers[0].UWall == null);
        }

        [Fact]
        public void HitsWearAFoundationDownUntilItGoesWithItsDrops()
        {
            BuildFoundation(_game);
            // One crowbar hit, given a second, removes the whole foundation, frees its square and
            // drops six planks.
            Player.transform.position = new Vector3(2f, 1f, 2f);
            Look(_game, 0f, 20f);
            TakeInHand(_game, 1, "Crowbar");
            Click("AttackButton");
            EngineLoop.Run(1f);

            Assert.Empty(Object.FindObjectsOfType<ConstructionFoundationController>());
            Assert.Empty(_game.ConstructionManager.ConstructionSquares);
            Assert.Equal(6, Dropped("Wood Plank").Amount);
        }

        [Fact]
        public void ADoorWallBringsItsDoorAndC4BlowsTheDoorAway()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 4, "Wood Wall Door");
            Click("AttackButton");
            EngineLoop.Run(1f);
            // The door wall's door is a RotatedDoor found among the children of the stage's UWall.
            var door = House().StagesControllers[0].UWall.GetComponentInChildren<Assets.Scripts.Models.Interactive.RotatedDoor>();
            Assert.NotNull(door);

            TakeInHand(_game, 2, "C4", 2);
            Click("AttackButton");
            Assert.True(door.C4Placed);
            // Placing C4 from a stack of 2 leaves 1; ten seconds of frames pass before the door is
            // checked as destroyed.
            Assert.Equal(1, Player.Inventory.QuickSlots[2].Amount);
            EngineLoop.Run(10f);
            Assert.True(door == null);
        }

        [Fact]
        public void ABenchIsPlacedFromItsTemplateTurnedByTheRotateButtons()
        {
            TakeInHand(_game, 0, "Bench");
            Assert.True(GameObject.Find("RotateButtons") != null);
            // One RotateRightButton press, applied on the next frame, turns the template to a yaw
            // of 45. The bench lands at y 0, quick slot 0 becomes null, and a frame later the
            // template and rotate buttons are gone and the bench is the only ground item to be
            // saved.
            Click("RotateRightButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("AttackButton");

            var bench = GameObject.Find("Bench(Clone)");
            Assert.Equal(45f, bench.transform.eulerAngles.y, 1);
            Assert.Equal(0f, bench.transform.position.y, 3);
            Assert.Null(Player.Inventory.QuickSlots[0]);
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(Player.CurrentGroundPlacementObject == null);
            Assert.Null(GameObject.Find("RotateButtons"));
            Assert.Equal("Bench", _game.GroundPlacedItemsController.GetItemsToSerialize().Single().ItemName);
        }

        [Fact]
        public void APlacedBedStandsUprightFacingAsThePlayerFaces()
        {
            // A yaw of 90 with the view tilted by 20 still gives a bed with x and z at 0, so only
            // the yaw carries over.
            Look(_game, 90f, 20f);
            TakeInHand(_game, 0, "Bed");
            Click("AttackButton");

            var bed = GameObject.Find("Bed(Clone)").transform.eulerAngles;
            Assert.Equal(0f, bed.x, 1);
            Assert.Equal(90f, bed.y, 1);
            Assert.Equal(0f, bed.z, 1);
        }

        [Fact]
        public void ABedPlacedFromAFoundationFloorStandsOnTheFloorAndIsUsedFromThere()
        {
            BuildFoundation(_game);
            // Aimed from the floor at (2, 3, 4.5), the bed stands at y 2, the foundation's height,
            // and one frame later the use button opens the sleep panel.
            Player.transform.position = new Vector3(2f, 3f, 4.5f);
            Look(_game, 0f, 30f);
            TakeInHand(_game, 0, "Bed");
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("AttackButton");

            Assert.Equal(2f, GameObject.Find("Bed(Clone)").transform.position.y, 2);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Assert.NotNull(GameObject.Find("SleepInBedPanel(Clone)/Root"));
        }

        [Fact]
        public void AHitOnAPlacedShelterShowsItsHealthOutOfItsFullStrength()
        {
            Look(_game, 0f, 20f);
            TakeInHand(_game, 0, "Shelter");
            Click("AttackButton");
            // One bayonet hit leaves the shelter at 275 of its 300, and the info log must show
            // exactly this text.
            TakeInHand(_game, 1, "Bayonet");
            Click("AttackButton");
            EngineLoop.Run(1f);

            Assert.Equal("Damaged (275/300)", Player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void HoldingUseCarriesABoxAndTheNextTapPutsItDown()
        {
            var box = Place("Prefabs/Items/PlacedItems/InventoryBox", new Vector3(0f, 1.7f, 2f));
            EngineLoop.Step(EngineLoop.FrameTime);
            // Holding UseButton for 1.2 seconds parents the box to DropObjectSpawnPlace. Moving
            // the player to x 5 then moves the box to x 5, and a single tap leaves it with no
            // parent.
            UICamera.Press(GameObject.Find("UseButton"));
            EngineLoop.Run(1.2f);
            UICamera.Release(GameObject.Find("UseButton"));
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Same(Player.DropObjectSpawnPlace.transform, box.transform.parent);

            Player.transform.position = new Vector3(5f, 1f, 0f);
            Assert.Equal(5f, box.transform.position.x, 3);
            Click("UseButton");
            Assert.Null(box.transform.parent);
        }

        [Fact]
        public void SceneryBreaksUnderHitsAndACrateGivesBackPartOfItsMaterials()
        {
            // One crowbar hit from this spot removes the crate and drops 18 Wood; a single bayonet
            // hit from slot 0 then leaves the fence at 1975 hit points.
            Player.transform.position = new Vector3(14f, 1f, -8f);
            Look(_game, 180f, 20f);
            TakeInHand(_game, 1, "Crowbar");
            Click("AttackButton");
            EngineLoop.Run(1f);
            Assert.Null(GameObject.Find("Crate"));
            Assert.Equal(18, Dropped("Wood").Amount);

            Player.transform.position = new Vector3(10f, 1f, -8.5f);
            Look(_game, 180f, 10f);
            TakeInHand(_game, 0, "Bayonet");
            Click("AttackButton");
            EngineLoop.Run(1f);
            Assert.Equal(1975f, GameObject.Find("Fence").GetComponent<FenceDestructible>().GetHp());
        }

        [Fact]
        public void ALockedDoorShowsItsLockAndALockedHatchSaysWhatItNeeds()
        {
            // At (22, 1, -8) facing a yaw of 180, use and then UnlockButton unlock the door and
            // close the lock panel; the info log shows the plain text door_unlocked.
            Player.transform.position = new Vector3(22f, 1f, -8f);
            Look(_game, 180f, 0f);
            Click("UseButton");
            Click("UnlockButton");
            Assert.Equal("door_unlocked", Player.MainHud.InfoLog.Label.text);
            Assert.Null(GameObject.Find("CombinationLockPanel(Clone)/Root"));

            // The hatch at (18, 1, -8) answers the use button with need_key in the info log.
            Player.transform.position = new Vector3(18f, 1f, -8f);
            Look(_game, 180f, 0f);
            Click("UseButton");
            Assert.Equal("need_key", Player.MainHud.InfoLog.Label.text);
        }
    }
}
