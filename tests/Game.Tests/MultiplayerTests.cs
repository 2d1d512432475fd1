/*
 * Tests how two players share one world over PlayGamesPlatform's real-time room. The game's
 * outgoing frames are read from Room.Sent, and the partner's frames are fed in through
 * Room.Receive. Each frame starts with a kind character: 'J' frames carry a BinaryWriter string of
 * AES-encrypted JSON, 'U' frames carry position and rotation floats, and 'A' frames carry an
 * animation id. The tests check that a host sends its world on joining and a guest replaces its
 * world with the host's. Builds, drops, pick-ups and spent resource nodes travel both ways without
 * being sent back, and every world message survives a JSON round trip.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.Multiplayer.JsonMessages;
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using Assets.Scripts.WorkWithFiles;
using fastJSON;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MultiplayerTests : GameTest
    {
        private readonly GameManager _game;

        public MultiplayerTests()
        {
            _game = StartGame();
        }

        /// <summary>
        /// Sent records every outgoing frame, and Receive delivers a frame as if it came from the
        /// partner.
        /// </summary>
        private static RealTimeRoom Room
        {
            get { return PlayGamesPlatform.Instance.RealTime; }
        }

        // The player opens the multiplayer view from the HUD and invites a friend (the first tap signs in), or takes an invitation.
        private void Join(bool host)
        {
            Click("MultiplayerButton");
            if (host)
            {
                Click("InviteButton");
                Click("InviteButton");
            }
            else
            {
                Click("ShowInvitesButton");
            }
            // A frame is stepped after the taps so that the chosen mode and the world exchange are
            // in place before the test goes on.
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        // The world messages the game has sent, decrypted.
        internal static List<Dictionary<string, object>> SentWorldMessages()
        {
            // Keeps only 'J' frames, skips the kind byte, reads the length-prefixed string,
            // decrypts it and parses the JSON. Whole numbers come back as long, which is why tests
            // compare against 0L or 50L.
            return Room.Sent.Where(m => m[0] == 'J')
                .Select(m => (Dictionary<string, object>)JSON.Instance.Parse(AES.Decrypt(new BinaryReader(new MemoryStream(m, 1, m.Length - 1)).ReadString(), string.Empty)))
                .ToList();
        }

        private static List<string> SentTypes()
        {
            return SentWorldMessages().Select(m => (string)m["MessageType"]).ToList();
        }

        // The partner sends a frame: its kind, then what the writer puts in.
        private static void FromPartner(char kind, System.Action<BinaryWriter> write)
        {
            // The kind is written as one byte, the same first byte the reader checks. Flush runs
            // before ToArray so every written byte is in the frame, and one frame is stepped so
            // the game handles the message.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)kind);
            write(writer);
            writer.Flush();
            Room.Receive(RealTimeRoom.PartnerId, stream.ToArray());
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        private static void FromPartner(object message)
        {
            // Wraps a message the same way the game sends one: JSON, encrypted, then written as a
            // string in a 'J' frame.
            FromPartner('J', w => w.Write(AES.Encrypt(JSON.Instance.ToJSON(message), string.Empty)));
        }

        [Fact]
        public void InvitingAFriendSignsInThenHostsAndSendsTheWorld()
        {
            Click("MultiplayerButton");
            var view = Object.FindObjectOfType<Assets.Scripts.UI.Menu.UiIngameMultiplayerView>();
            Click("InviteButton");
            // The first tap only signs in and leaves the view open.
            Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
            Assert.True(view.IsShowing);

            // The second tap hosts. The view closes, one opponent avatar appears, and the world
            // goes out as items, resource spawners and constructions in that order, with a
            // non-empty spawner list and a 'U' frame as well.
            Click("InviteButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.False(view.IsShowing);
            Assert.Equal(MultiplayerMode.Host, _game.CurrentMultiplayerMode);
            Assert.Single(Object.FindObjectsOfType<OpponentViewController>());
            Assert.Equal(new[] { "JM_CreateWorldItem", "JM_CreateResourceSpawner", "JM_CreateConstructions" }, SentTypes());
            Assert.NotEmpty((List<object>)SentWorldMessages()[1]["Items"]);
            Assert.Contains(Room.Sent, m => m[0] == 'U');
        }

        [Fact]
        public void AFoundationBuiltHereReachesTheRoom()
        {
            Join(true);
            // Building a foundation here sends JM_CreateFoundation with the square's grid
            // position, (0, 4).
            BuildFoundation(_game);

            var message = SentWorldMessages().Single(m => (string)m["MessageType"] == "JM_CreateFoundation");
            Assert.Equal(0L, message["PosX"]);
            Assert.Equal(4L, message["PosZ"]);
        }

        [Fact]
        public void APartnersFoundationAndWallAreBuiltHereAndNotSentBack()
        {
            Join(true);
            // The partner's foundation at grid (0, 4) with height 2 lands at (2, 2, 6) with its U
            // wall built. Only one construction square exists, and neither message is sent back to
            // the room.
            FromPartner(new JM_CreateFoundation { PosX = 0, PosZ = 4, Height = 2f, IslandName = "SmallIsland" });
            FromPartner(new JM_CreateConstructionPart
            {
                ConstructionParts = new List<ConstructionPartChangeCommand>
                {
                    new ConstructionPartChangeCommand { PosX = 0, PosZ = 4, Stage = 0, PartId = (int)ConstructionPartType.UWall, ItemName = "Wood Wall" }
                }
            });

            var house = Object.FindObjectOfType<ConstructionFoundationController>();
            Assert.Equal(new Vector3(2f, 2f, 6f), house.transform.position);
            Assert.NotNull(house.StagesControllers[0].UWall);
            Assert.Single(_game.ConstructionManager.ConstructionSquares);
            Assert.DoesNotContain("JM_CreateFoundation", SentTypes());
            Assert.DoesNotContain("JM_CreateConstructionPart", SentTypes());
        }

        [Fact]
        public void TheHostsHouseAndAWallItTakesDownLeaveTheEmptySlotsShutOutsideConstructionMode()
        {
            // As guest, the host's construction list builds a foundation whose single stage has a
            // wood U wall and empty other parts. The empty down wall's collider stays disabled
            // outside construction mode.
            Join(false);
            var stage = new Dictionary<string, string>
            {
                { ConstructionSquare.Uwall, "Wood Wall" }, { ConstructionSquare.Dwall, "" }, { ConstructionSquare.Lwall, "" },
                { ConstructionSquare.Rwall, "" }, { ConstructionSquare.Ceil, "" }, { ConstructionSquare.Stairs, "" }
            };
            FromPartner(new JM_CreateConstructions
            {
                Constructions = new List<ConstructionSquareCreateCommand>
                {
                    new ConstructionSquareCreateCommand { PosX = 0, PosZ = 4, Height = 2f, IslandName = "SmallIsland", ItemName = "Wood Foundation", StagesList = new List<Dictionary<string, string>> { stage } }
                }
            });
            var floor = Object.FindObjectOfType<ConstructionFoundationController>().StagesControllers[0];
            Assert.NotNull(floor.UWall);
            Assert.False(floor.DWallCollider.enabled);

            // Destroying the U wall removes it and disables its collider as well, so the now-empty
            // slot stays shut like the others.
            FromPartner(new JM_DestroyConstructionPart
            {
                ConstructionParts = new List<ConstructionPartChangeCommand>
                {
                    new ConstructionPartChangeCommand { PosX = 0, PosZ = 4, Stage = 0, PartId = (int)ConstructionPartType.UWall }
                }
            });
            Assert.Null(floor.UWall);
            Assert.False(floor.UWallCollider.enabled);
            Assert.False(floor.DWallCollider.enabled);
        }

        [Fact]
        public void APartnersDroppedItemAppearsAndAPickUpRemovesItOnBothSides()
        {
            Join(true);
            // The partner drops 3 stone with global id 50. Picking them up here gives 3 stone,
            // removes the object and sends JM_RemoveWorldItem listing id 50.
            FromPartner(new JM_CreateWorldItem
            {
                CurrentFreeId = -1,
                Items = new List<WorldItemCreateCommand>
                {
                    new WorldItemCreateCommand { ItemId = "Stone", GlobalItemId = 50, ItemAmount = 3, Durability = -1, PosY = 1f, PosZ = 4f }
                }
            });
            var stone = Object.FindObjectsOfType<WorldItem>().Single(w => w.GlobalId == 50);
            Assert.Equal(3, stone.Amount);

            Look(_game, 0f, 20f);
            Click("UseButton");
            Assert.Equal(3, _game.Player.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.StoneResource)));
            Assert.Null(GameObject.Find(stone.name));
            var removed = SentWorldMessages().Single(m => (string)m["MessageType"] == "JM_RemoveWorldItem");
            Assert.Equal(new List<object> { 50L }, removed["ItemIds"]);

            // Wood created here gets global id 51 and is announced with a second
            // JM_CreateWorldItem; the partner's removal of id 51 then deletes it here.
            _game.WorldObjectsCreator.CreateWorldItem(FactoryManager.ItemHolderFactory.GetItem("Wood", 2), new Vector3(5f, 1f, 5f), Vector3.zero);
            var wood = Object.FindObjectsOfType<WorldItem>().Single(w => w.ItemType == "Wood");
            Assert.Equal(51, wood.GlobalId);
            Assert.Equal(2, SentTypes().Count(t => t == "JM_CreateWorldItem"));
            FromPartner(new JM_RemoveWorldItem { ItemIds = new List<int> { 51 } });
            Assert.DoesNotContain(Object.FindObjectsOfType<WorldItem>(), w => w.ItemType == "Wood");
        }

        [Fact]
        public void ASpentResourceNodeGoesOnBothSides()
        {
            Join(true);
            var nodes = Object.FindObjectsOfType<CraftResourceSpawner>();
            // The tree is reduced to one unit. Standing 3 in front and swinging a metal hatchet
            // uses it up, which sends JM_RemoveResourceSpawner with its id.
            var tree = nodes.Single(n => n.transform.position == new Vector3(30f, 0f, 20f));
            var rock = nodes.Single(n => n.transform.position == new Vector3(50f, 0f, 20f));
            tree.Amount = 1;
            _game.Player.transform.position = new Vector3(30f, 1f, 17f);
            Look(_game, 0f, 0f);
            TakeInHand(_game, 0, "Metal Hatchet");
            Click("AttackButton");
            EngineLoop.Run(0.7f);

            var removed = SentWorldMessages().Single(m => (string)m["MessageType"] == "JM_RemoveResourceSpawner");
            Assert.Equal(new List<object> { (long)tree.GlobalId }, removed["ItemIds"]);
            // A removal from the partner destroys the rock here within a second.
            FromPartner(new JM_RemoveResourceSpawner { ItemIds = new List<int> { rock.GlobalId } });
            EngineLoop.Run(1f);
            Assert.True(rock == null);
        }

        [Fact]
        public void ATreeTheHostSentFallsWhenTheGuestFellsIt()
        {
            var tree = Object.FindObjectsOfType<CraftResourceSpawner>().Single(n => n.transform.position == new Vector3(30f, 0f, 20f));
            tree.Amount = 1;
            // The host's spawner message is built before joining, from a tree reduced to one unit.
            // As guest, an empty item list arrives first and then that spawner list, and felling
            // the tree plays tree_fall.
            var world = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateResourceSpawner", new List<CraftResourceSpawner> { tree });
            Join(false);
            FromPartner(new JM_CreateWorldItem { Items = new List<WorldItemCreateCommand>() });
            FromPartner(world);
            _game.Player.transform.position = new Vector3(30f, 1f, 17f);
            Look(_game, 0f, 0f);
            TakeInHand(_game, 0, "Metal Hatchet");
            Click("AttackButton");
            EngineLoop.Run(0.7f);

            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "tree_fall");
        }

        [Fact]
        public void ANodeUsedUpBeforeAGuestJoinsFallsOnceAndIsNotInTheWorldSentToIt()
        {
            var rock = Object.FindObjectsOfType<CraftResourceSpawner>().Single(n => n.transform.position == new Vector3(50f, 0f, 20f));
            int id = rock.GlobalId;
            // Two pick swings use up the rock before anyone joins. It is destroyed and counted
            // once in AmountFelledTrees, and its id is missing from the spawner list the host
            // later sends.
            rock.Amount = 1;
            _game.Player.transform.position = new Vector3(50f, 1f, 17f);
            Look(_game, 0f, 0f);
            TakeInHand(_game, 0, "Pick");
            Click("AttackButton");
            EngineLoop.Run(0.7f);
            Click("AttackButton");
            EngineLoop.Run(2f);

            Assert.True(rock == null);
            Assert.Equal(1, PlayerPrefs.GetInt("AmountFelledTrees"));
            Join(true);
            var sent = (List<object>)SentWorldMessages().Single(m => (string)m["MessageType"] == "JM_CreateResourceSpawner")["Items"];
            Assert.DoesNotContain(sent, n => (long)((Dictionary<string, object>)n)["GlobalItemId"] == id);
        }

        [Fact]
        public void APartnersUpdatesMoveTurnAndAnimateItsAvatar()
        {
            Join(true);
            // A 'U' frame carries six floats: position (3, 1, 7) and then rotation (0, 90, 0). An
            // 'A' frame carries the Run id, which the avatar plays as run.
            FromPartner('U', w =>
            {
                foreach (var value in new[] { 3f, 1f, 7f, 0f, 90f, 0f })
                {
                    w.Write(value);
                }
            });
            FromPartner('A', w => w.Write((int)PlayerAnimationType.Run));

            var avatar = Object.FindObjectOfType<OpponentViewController>();
            Assert.Equal(new Vector3(3f, 1f, 7f), avatar.transform.position);
            Assert.Equal(90f, avatar.transform.eulerAngles.y, 2);
            Assert.Equal("run", avatar.CharacterAnimation.lastPlayed);
        }

        [Fact]
        public void AJoiningClientClearsItsWorldForTheHosts()
        {
            // A wood item and a foundation exist here before joining as guest. The host's single
            // stone and empty construction list replace them, after which the player is
            // multiplayer ready with one avatar.
            _game.WorldObjectsCreator.CreateWorldItem(FactoryManager.ItemHolderFactory.GetItem("Wood", 2), new Vector3(5f, 1f, 5f), Vector3.zero);
            BuildFoundation(_game);
            Join(false);
            Assert.Equal(MultiplayerMode.Slave, _game.CurrentMultiplayerMode);

            FromPartner(new JM_CreateWorldItem
            {
                CurrentFreeId = 8,
                Items = new List<WorldItemCreateCommand> { new WorldItemCreateCommand { ItemId = "Stone", GlobalItemId = 7, ItemAmount = 1, Durability = -1 } }
            });
            FromPartner(new JM_CreateConstructions { Constructions = new List<ConstructionSquareCreateCommand>() });

            Assert.Equal("Stone", Object.FindObjectsOfType<WorldItem>().Single().ItemType);
            Assert.Empty(Object.FindObjectsOfType<ConstructionFoundationController>());
            Assert.True(_game.Player.MultiplayerReady);
            Assert.Single(Object.FindObjectsOfType<OpponentViewController>());
        }

        [Fact]
        public void EachWorldMessageComesBackFromItsJsonAsItWasBuilt()
        {
            var node = Object.FindObjectsOfType<CraftResourceSpawner>().First();
            _game.WorldObjectsCreator.CreateWorldItem(FactoryManager.ItemHolderFactory.GetItem("Wood", 2), new Vector3(5f, 1f, 5f), Vector3.zero);
            var item = Object.FindObjectsOfType<WorldItem>().Single(w => w.ItemType == "Wood");
            var square = new ConstructionSquare();
            square.SetPosition(4, 8);
            square.Height = 2f;
            square.ItemName = "Wood Foundation";
            square.StagesList = new List<Dictionary<string, string>> { new Dictionary<string, string> { { ConstructionSquare.Uwall, "Wood Wall" } } };
            var part = new List<ConstrPartChangedMessage> { new ConstrPartChangedMessage { ConstructionPart = ConstructionPartType.Stairs, StageId = 1, PosX = 4, PosZ = 8, ItemName = "Wood Stairs" } };
            var payloads = new Dictionary<string, object>
            {
                { "JM_CreateWorldItem", new List<WorldItem> { item } },
                { "JM_RemoveWorldItem", new List<WorldItem> { item } },
                { "JM_CreateResourceSpawner", new List<CraftResourceSpawner> { node } },
                { "JM_RemoveResourceSpawner", new List<CraftResourceSpawner> { node } },
                { "JM_CreateConstructions", new List<ConstructionSquare> { square } },
                { "JM_DestroyConstructions", new List<ConstructionSquare> { square } },
                { "JM_CreateFoundation", square },
                { "JM_CreateConstructionPart", part },
                { "JM_DestroyConstructionPart", part }
            };

            // Each message type is built from sample game objects, serialised, rebuilt from the
            // parsed JSON and serialised again. The same type and identical JSON show that no
            // field is lost or renamed on the way.
            foreach (var payload in payloads)
            {
                var built = FactoryManager.JsonMessageFactory.BuildMessage(payload.Key, payload.Value);
                var json = JSON.Instance.ToJSON(built);
                var back = FactoryManager.JsonMessageFactory.BuildMessageFromJson((Dictionary<string, object>)JSON.Instance.Parse(json));
                Assert.IsType(built.GetType(), back);
                Assert.Equal(json, JSON.Instance.ToJSON(back));
            }
            // Spot checks that the spawner's global id and the part type, as its integer PartId,
            // reach the built messages.
            var spawners = (JM_CreateResourceSpawner)FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateResourceSpawner", payloads["JM_CreateResourceSpawner"]);
            Assert.Equal(node.GlobalId, spawners.Items[0].GlobalItemId);
            Assert.Equal((int)ConstructionPartType.Stairs, ((JM_DestroyConstructionPart)FactoryManager.JsonMessageFactory.BuildMessage("JM_DestroyConstructionPart", part)).ConstructionParts[0].PartId);
        }

        [Fact]
        public void AnEncryptedMessageDecryptsToTheSameText()
        {
            // The sample has a non-ASCII character, so the round trip also covers text encoding.
            // The message type must not appear anywhere in the encrypted text.
            const string text = "{\"MessageType\":\"JM_CreateFoundation\",\"IslandName\":\"Île\"}";
            var secret = AES.Encrypt(text, string.Empty);
            Assert.DoesNotContain("JM_CreateFoundation", secret);
            Assert.Equal(text, AES.Decrypt(secret, string.Empty));
        }
    }
}
