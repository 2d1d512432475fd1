/*
 * Drives the crafting panel through the interface: opening it and its category tabs, changing a
 * recipe's amount with the plus and minus buttons, starting a craft, and checking which resources
 * are taken, which items are given and when. Slot finds a recipe row by its displayed label, Give
 * adds items to the inventory, and OpenCategory clicks the craft button and then a tab. Several
 * tests save, restart the game and check that a craft in progress, a batch's total time or a
 * learned recipe carries over the load.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Resource;
using Assets.Scripts.UI.Craft;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CraftTests : GameTest
    {
        private GameManager _game;

        public CraftTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        private static CraftSlotController Slot(string localizedName)
        {
            // Single throws if no row, or more than one row, shows that label, so the category
            // must be open before the call.
            return UnityEngine.Object.FindObjectsOfType<CraftSlotController>().Single(s => s.NameLabel.text == localizedName);
        }

        private void Give(string name, int amount)
        {
            Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(name, amount));
        }

        private void OpenCategory(string category)
        {
            Click("CraftButton");
            Click("Categories/" + category);
        }

        [Fact]
        public void TheCraftButtonOpensThePanelOnCommonItemsAndATabFiltersThem()
        {
            Click("CraftButton");
            Assert.True(Player.MainHud.CraftPanel.IsShowing);
            Assert.False(Player.MainHud.RightButtons.activeSelf);
            var shown = UnityEngine.Object.FindObjectsOfType<CraftSlotController>().Select(s => s.NameLabel.text).ToList();
            Assert.Contains("well", shown);
            Assert.DoesNotContain("item-wood_plank", shown);

            Click("Categories/Resource");
            shown = UnityEngine.Object.FindObjectsOfType<CraftSlotController>().Select(s => s.NameLabel.text).ToList();
            // The Resource tab must list exactly these four rows, in this order.
            Assert.Equal(new[] { "item-wood_plank", "item-cobblestone", "item-gunpowder", "item-rope" }, shown);
        }

        [Fact]
        public void ThePlusButtonRaisesTheAmountAndTheNeedsBesideWhatIsHeld()
        {
            Give("Wood", 10);
            OpenCategory("Resource");
            var plank = Slot("item-wood_plank");
            // With 10 wood held, one plank needs 6, shown as 6 (10) in the positive colour.
            // Pressing plus doubles the need to 12, which is more than the 10 held, so the label
            // turns the negative colour.
            Assert.Equal("item-wood 6 (10)", plank.RecipeLabels[0].text);
            Assert.Equal(plank.PositiveColor, plank.RecipeLabels[0].color);

            Click(plank.PlusButton);
            Assert.Equal("2", plank.AmountLabel.text);
            Assert.Equal("item-wood 12 (10)", plank.RecipeLabels[0].text);
            Assert.Equal(plank.NegativeColor, plank.RecipeLabels[0].color);
            // Two minuses from 2 leave 1, so the amount never drops below one.
            Click(plank.MinusButton);
            Click(plank.MinusButton);
            Assert.Equal("1", plank.AmountLabel.text);
        }

        [Fact]
        public void CraftingTakesTheResourcesAndGivesTheItemWhenTheTimeIsUp()
        {
            Give("Wood", 13);
            OpenCategory("Resource");
            var plank = Slot("item-wood_plank");
            Click(plank.PlusButton);
            Click(plank.transform.Find("CraftButton").gameObject);

            // Thirteen wood and an amount of 2 take 12 at the start, leaving 1. The planks arrive
            // only once the 6.5 seconds have run, and the progress label and CurrentCraftItem are
            // then cleared.
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(WoodResource)));
            Assert.True(plank.CraftProgressLabel.enabled);
            Assert.Equal("Wood Plank", Player.CurrentCraftItem);
            EngineLoop.Run(6.5f);

            Assert.Equal(2, Player.Inventory.GetAmountResource(typeof(WoodPlankItem)));
            Assert.False(plank.CraftProgressLabel.enabled);
            Assert.Equal(string.Empty, Player.CurrentCraftItem);
        }

        [Fact]
        public void TwoToolsCraftedAsOneBatchTakeTwoSlotsAndWearApart()
        {
            Give("Wood", 4);
            Give("Stone", 6);
            OpenCategory("Tools");
            var hatchet = Slot("item-small_stone_hatchet");
            Click(hatchet.PlusButton);
            Click(hatchet.transform.Find("CraftButton").gameObject);
            EngineLoop.Run(20.5f);

            var made = Player.Inventory.Slots.Where(s => s != null && s.Item.Name == "Small Stone Hatchet").ToList();
            Assert.Equal(2, made.Count);
            // Wearing the first hatchet out to 0 must leave the second at 100, so a batch of two
            // gives separate items in separate slots.
            made[0].Item.CurrentDurability = 0;
            Assert.Equal(100, made[1].Item.CurrentDurability);
        }

        [Fact]
        public void ACraftIsRefusedWithoutItsResourcesForTheAmountChosen()
        {
            Give("Wood", 8);
            OpenCategory("Resource");
            var plank = Slot("item-wood_plank");
            Click(plank.PlusButton);
            Click(plank.transform.Find("CraftButton").gameObject);

            // Eight wood cannot cover the 12 needed for two planks, so the craft is refused with
            // the info message and nothing is taken or started.
            Assert.Equal("not_enough_resources", Player.MainHud.InfoLog.Label.text);
            Assert.Equal(8, Player.Inventory.GetAmountResource(typeof(WoodResource)));
            Assert.Equal(string.Empty, Player.CurrentCraftItem);
        }

        [Fact]
        public void ARecipeTeachesItsItemOnceAndTheLearnedItemIsKeptAcrossSaveAndLoad()
        {
            Player.Inventory.QuickSlots[0] = FactoryManager.ItemHolderFactory.GetItem("Wilson Recipe", 2);
            Player.QuickslotsPanel.Refresh();
            // The first click learns the recipe and uses one of the two, and the second click must
            // not use another because the item is already known.
            Click("Slot0");
            Click("Slot0");
            Assert.Equal(1, Player.Inventory.QuickSlots[0].Amount);

            OpenCategory("Common");
            Assert.NotNull(Slot("item-wilson"));
            _game.SaveProgress(false);

            _game = Restart();
            OpenCategory("Common");
            Assert.NotNull(Slot("item-wilson"));
        }

        [Fact]
        public void ABatchResumedAfterALoadTakesTheTimeOfTheWholeBatch()
        {
            Give("Wood", 12);
            OpenCategory("Resource");
            var plank = Slot("item-wood_plank");
            Click(plank.PlusButton);
            Click(plank.transform.Find("CraftButton").gameObject);
            _game.SaveProgress(false);

            _game = Restart();
            // Two planks from one batch are still missing at 3.5 seconds after the load and
            // present 3 seconds later. The whole batch's time counts after the load, not one
            // plank's.
            EngineLoop.Run(3.5f);
            Assert.Equal(0, Player.Inventory.GetAmountResource(typeof(WoodPlankItem)));
            EngineLoop.Run(3f);
            Assert.Equal(2, Player.Inventory.GetAmountResource(typeof(WoodPlankItem)));
        }

        [Fact]
        public void ACraftGoesOnAfterALoadAndOneThatFinishedWhileAwayIsCollected()
        {
            Give("Wood", 6);
            OpenCategory("Resource");
            Click(Slot("item-wood_plank").transform.Find("CraftButton").gameObject);
            _game.SaveProgress(false);

            _game = Restart();
            Assert.Equal("Wood Plank", Player.CurrentCraftItem);
            EngineLoop.Run(3.5f);
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(WoodPlankItem)));

            Give("Wood", 6);
            OpenCategory("Resource");
            Click(Slot("item-wood_plank").transform.Find("CraftButton").gameObject);
            _game.SaveProgress(false);
            // Moving StartCraftTime back a minute makes the saved craft count as finished while
            // away, so the load hands over the plank at once and clears CurrentCraftItem.
            PlayerPrefs.SetString("StartCraftTime", DateTime.Now.AddMinutes(-1).ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();

            _game = Restart();
            Assert.Equal(2, Player.Inventory.GetAmountResource(typeof(WoodPlankItem)));
            Assert.Equal(string.Empty, Player.CurrentCraftItem);
        }
    }
}
