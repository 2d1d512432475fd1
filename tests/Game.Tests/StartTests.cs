/*
 * Starts a new game, lets five seconds pass and checks the starting state. The player has a
 * three-item kit and five quick slots, the HUD shows 100 health, the inventory, equipment and box
 * panels are hidden, and the quick-slot panel exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void NewGameStartsWithTheKitTheHudAndHiddenPanels()
        {
            var game = StartGame();
            EngineLoop.Run(5f);

            var player = game.Player;
            // Empty slots are skipped, and Assert.Equal compares in order, so the kit must fill
            // the slots in exactly this order.
            var items = player.Inventory.Slots.Where(s => s != null).Select(s => s.Item.Name);
            Assert.Equal(new[] { "Bayonet", "Bottled Water", "CoffeePack" }, items);
            Assert.Equal(5, player.Inventory.QuickSlots.Count);
            Assert.Equal("100", GameObject.Find("Health").GetComponent<UILabel>().text);
            Assert.False(player.InventoryPanel.IsShowing);
            Assert.False(player.EquipmentPanel.IsShowing);
            Assert.False(player.InventoryBoxPanel.IsShowing);
            Assert.NotNull(player.QuickslotsPanel);
        }
    }
}
