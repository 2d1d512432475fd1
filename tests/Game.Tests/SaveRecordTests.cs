/*
 * Checks that a player save survives serialization. A PlayerSaveItemModel is built with stats, a
 * logout time, a position, one inventory slot, a construction square and a learned recipe. It is
 * written with fastJSON, read back through ParseJsonStringToSaveItemModel, and each value is
 * compared with the original.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models;
using Assets.Scripts.Models.MapConstructions;
using fastJSON;
using Xunit;

namespace Game.Tests
{
    public class SaveRecordTests : GameTest
    {
        [Fact]
        public void ASaveGoesToJsonAndBackWithItsInventoryAndBuildings()
        {
            var square = new ConstructionSquare { ItemName = "Wood Foundation", Height = 2f };
            // The second SetPosition argument comes back as PosZ, so the square sits at 8 on X and
            // 12 on Z.
            square.SetPosition(8, 12);
            var save = new PlayerSaveItemModel
            {
                Stats = new Dictionary<string, float> { { "health", 55.5f } },
                LogoutTs = new DateTime(2026, 1, 2, 3, 4, 5),
                Position = new List<float> { 1, 2, 3 },
                PlayerInventory = new InventorySaveModel(),
                ConstructionSquares = new List<ConstructionSquare> { square },
                LearnedRecipes = new List<ItemBaseSaveModel> { new ItemBaseSaveModel { ItemName = "Wilson" } }
            };
            // The item name and its amount live in two separate dictionaries keyed by the same
            // slot name, so both are set here and both are checked after loading.
            save.PlayerInventory.ItemsInSlots["Slot0"] = "Wood";
            save.PlayerInventory.ItemsAmountInSlots["Slot0"] = 7;

            var loaded = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(JSON.Instance.ToJSON(save));

            Assert.Equal(55.5f, loaded.Stats["health"]);
            // The DateTime is compared for equality, so the logout time must come back with
            // exactly the value written.
            Assert.Equal(save.LogoutTs, loaded.LogoutTs);
            Assert.Equal(new List<float> { 1, 2, 3 }, loaded.Position);
            Assert.Equal("Wood", loaded.PlayerInventory.ItemsInSlots["Slot0"]);
            Assert.Equal(7, loaded.PlayerInventory.ItemsAmountInSlots["Slot0"]);
            Assert.Equal(8, loaded.ConstructionSquares[0].PosX);
            Assert.Equal(12, loaded.ConstructionSquares[0].PosZ);
            Assert.Equal("Wilson", loaded.LearnedRecipes[0].ItemName);
        }
    }
}
