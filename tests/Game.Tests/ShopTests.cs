/*
 * Drives the in-game shop through its UI the way a player would. Each test sets a caps balance
 * with PlayerCaps, opens the inventory, then the shop, then a category tab. It clicks slot buttons
 * found by their name labels and checks the caps, the balance label, the inventory, the save and
 * the analytics log. Real-money packs fail until SoomlaStore.MarkPaidByTest marks their id as
 * paid. Tests that check persistence replace _game with the GameManager that Restart returns, so
 * Player always reads from the running game.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.UI.Craft;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        private GameManager _game;

        public ShopTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        private string Balance
        {
            // Reads the balance label of the open shop panel by its path, so it only works after
            // OpenShop has created that panel.
            get { return GameObject.Find("IngameShopPanel(Clone)/Root/Balance").GetComponent<UILabel>().text; }
        }

        /// <summary>
        /// The clicks run in a fixed order: inventory, then shop, then the category tab.
        /// </summary>
        private void OpenShop(string category)
        {
            Click("InventoryButton");
            Click("ShopButton");
            Click(category);
        }

        /// <summary>
        /// The name is compared exactly as the label shows it, for example item_medkit_small.
        /// Single throws if no slot, or more than one slot, shows that name.
        /// </summary>
        private static ShopSlotController ShopSlot(string localizedName)
        {
            return Object.FindObjectsOfType<ShopSlotController>().Single(s => s.NameLabel.text == localizedName);
        }

        [Fact]
        public void BuyingWithCapsGivesTheItemTakesThePriceAndSaves()
        {
            PlayerCaps.WriteCaps(100);
            OpenShop("MainCategory");
            Assert.Equal("100", Balance);

            Click(ShopSlot("item_medkit_small").BuyButton);

            // 100 caps before and 60 after puts the small medkit at 40 caps, in both the stored
            // caps and the label.
            Assert.Equal(60, PlayerCaps.GetCaps());
            Assert.Equal("60", Balance);
            Assert.Contains(Player.Inventory.Slots, h => h != null && h.Item.Name == "MedKit Small");
            // The purchase writes the Save01 player pref straight away.
            Assert.True(PlayerPrefs.HasKey("Save01"));
            Assert.Contains("event Buy/MedKit Small/MedKit Small/1", _game.GetComponent<GoogleAnalyticsV3>().Logged);
        }

        [Fact]
        public void ABundleGivesAllItsItemsAndBuyAndUseUsesTheItem()
        {
            PlayerCaps.WriteCaps(200);
            Player.Thirst = 50f;
            OpenShop("MainCategory");

            // The wood planks slot is a bundle: one buy puts ten planks into the inventory.
            Click(ShopSlot("item-wood_planks").BuyButton);
            Assert.Equal(10, Player.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.WoodPlankItem)));
            Click(ShopSlot("item-bottled_water").BuyAndUseButton);
            // Buy and use drinks the water at once, taking thirst from 50 to 70. The planks and
            // the water together take 100 of the 200 caps.
            Assert.Equal(70f, Player.Thirst, 1);
            Assert.Equal(100, PlayerCaps.GetCaps());
        }

        [Fact]
        public void WithoutEnoughCapsNothingIsBoughtAndTheShopTurnsToCurrency()
        {
            // Ten caps is below the 40-cap medkit price, so the buy is refused. Caps stay at 10,
            // no medkit appears, and the shop swaps its main grid for the dollars grid.
            PlayerCaps.WriteCaps(10);
            OpenShop("MainCategory");
            Click(ShopSlot("item_medkit_small").BuyButton);

            Assert.Equal(10, PlayerCaps.GetCaps());
            Assert.DoesNotContain(Player.Inventory.Slots, h => h != null && h.Item.Name == "MedKit Small");
            Assert.NotNull(GameObject.Find("DollarsGrid"));
            Assert.Null(GameObject.Find("MainGrid"));
        }

        [Fact]
        public void ACurrencyPackIsRefusedUnpaidAndCreditedWhenPaid()
        {
            OpenShop("DollarsCategory");
            // This price label shows the real-money price, not caps. No caps are written in this
            // test, so the failed buy leaves the balance at 0.
            Assert.Equal("0.59 $", GameObject.Find("Dollars500/Price").GetComponent<UILabel>().text);
            Click("Dollars500/BuyButton");
            Assert.Equal(0, PlayerCaps.GetCaps());
            Assert.Equal("purchase_failed", Player.MainHud.InfoLog.Label.text);

            // Once the id is marked paid, the same button succeeds and credits 300 caps, both in
            // storage and on the label.
            SoomlaStore.MarkPaidByTest(OceanIsHomeAssets.BUY_500_DOLLARS_ID);
            Click("Dollars500/BuyButton");
            Assert.Equal(300, PlayerCaps.GetCaps());
            Assert.Equal("300", Balance);
        }

        [Fact]
        public void AWatchedAdGivesItsReward()
        {
            OpenShop("DollarsCategory");
            // The ad button pays 30 caps at once and logs an event that starts with "event ADS".
            Click("AdsButton");
            Assert.Equal(30, PlayerCaps.GetCaps());
            Assert.Equal("30", Balance);
            Assert.Contains(_game.GetComponent<GoogleAnalyticsV3>().Logged, e => e.StartsWith("event ADS"));
        }

        [Fact]
        public void AChestCostsFiveHundredCapsAndGivesARewardSet()
        {
            PlayerCaps.WriteCaps(600);
            Click("InventoryButton");
            // The chest is opened from the inventory panel rather than the shop, and its price
            // label reads 500.
            Click("InventoryPanel(Clone)/Root/OpenChestButton");
            Assert.Equal("500", GameObject.Find("OpenObject/Price").GetComponent<UILabel>().text);
            var before = Player.Inventory.Slots.Count(h => h != null);

            // 600 minus the 500 price leaves 100. The chest adds items, shows the GetObject
            // reward, plays open_chest and logs the event.
            Click("ChestsPanel(Clone)/Root/OpenChestButton");
            Assert.Equal(100, PlayerCaps.GetCaps());
            Assert.True(Player.Inventory.Slots.Count(h => h != null) > before);
            Assert.NotNull(GameObject.Find("GetObject"));
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "open_chest");
            Assert.Contains(_game.GetComponent<GoogleAnalyticsV3>().Logged, e => e.StartsWith("event Open Chest"));

            // With only 100 caps, neither of these clicks opens a chest: caps stay at 100 and the
            // shop panel opens instead.
            Click("ChestsPanel(Clone)/Root/OpenChestButton");
            Click("ChestsPanel(Clone)/Root/OpenChestButton");
            Assert.Equal(100, PlayerCaps.GetCaps());
            Assert.NotNull(GameObject.Find("IngameShopPanel(Clone)"));
        }

        [Fact]
        public void TheCapsBalanceSurvivesARestart()
        {
            PlayerCaps.WriteCaps(100);
            OpenShop("MainCategory");
            Click(ShopSlot("item_medkit_small").BuyButton);

            // Restart yields a new GameManager, so _game is reassigned. Reading 60 caps afterwards
            // shows the balance from the purchase was stored.
            _game = Restart();
            Assert.Equal(60, PlayerCaps.GetCaps());
        }

        [Fact]
        public void TheStarterPackOfferFailsUnpaidAndGoesAwayOnceBought()
        {
            // Half a second of engine time passes before the offer button is clicked.
            EngineLoop.Run(0.5f);
            Click("StarterPackButton");
            Assert.NotNull(GameObject.Find("StarterPackPanel(Clone)/Root"));
            Assert.Equal("proffit 900%", GameObject.Find("StarterPackPanel(Clone)/Root/Proffit").GetComponent<UILabel>().text);

            // Unpaid, the buy shows purchase_failed and the offer button stays on screen.
            Click("StarterPackPanel(Clone)/Root/BuyButton");
            Assert.Equal("purchase_failed", Player.MainHud.InfoLog.Label.text);
            Assert.NotNull(GameObject.Find("StarterPackButton"));

            SoomlaStore.MarkPaidByTest(OceanIsHomeAssets.BUY_STARTER_PACK_ID);
            // Once paid, the panel and the button go away and the starter_pack pref is set to 1.
            // After the restart the button is still gone.
            Click("StarterPackPanel(Clone)/Root/BuyButton");
            Assert.Null(GameObject.Find("StarterPackPanel(Clone)/Root"));
            Assert.Null(GameObject.Find("StarterPackButton"));
            Assert.Equal(1, PlayerPrefs.GetInt("starter_pack"));

            PlayerPrefs.Save(); // the game quits before its first save
            _game = Restart();
            EngineLoop.Run(0.5f);
            Assert.Null(GameObject.Find("StarterPackButton"));
        }

        [Fact]
        public void TheSacrificeToInnosStartsAPurchaseThatFailsUnpaid()
        {
            // After 2.5 seconds the player is moved to (-10, 1, 7), and one frame is stepped
            // before Use, which then opens the Innos panel.
            EngineLoop.Run(2.5f);
            Player.transform.position = new Vector3(-10f, 1f, 7f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Assert.NotNull(GameObject.Find("InnosPanel(Clone)/Root"));

            // The sacrifice is a paid purchase. It is never marked paid here, so it fails with
            // purchase_failed.
            Click("SacrificeButton");
            Assert.Equal("purchase_failed", Player.MainHud.InfoLog.Label.text);
        }
    }
}
