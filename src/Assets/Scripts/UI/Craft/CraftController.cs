/*
 * Runs at most one craft at a time. Craft refuses while the player's CurrentCraftItem is set or
 * any recipe resource falls short for the amount. Otherwise it takes every resource, stores the
 * item name, start time and amount on the player, and starts a CraftProgress that Update polls
 * each frame. ConditionCraft instead resumes a loaded craft with a coroutine timer. Both paths end
 * in Finish, which clears the player's craft fields and passes the item and amount to
 * EndCraftAction. Init must run first, since Craft and Finish reach the player through the stored
 * GameManager.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    /// <summary>
    /// Runs the player's one craft at a time: the recipe's resources are taken at the start, and
    /// the item is handed to EndCraftAction once the craft time has passed.
    /// </summary>
    public class CraftController : MonoBehaviour
    {
        public Action<ItemBase, int> StartCraftAction;
        public Action<ItemBase, int> EndCraftAction;

        private GameManager _gameManager;
        private CraftProgress _progress;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        public void Craft(ItemBase item, int amount)
        {
            var player = _gameManager.Player;
            if (!string.IsNullOrEmpty(player.CurrentCraftItem))
            {
                player.MainHud.InfoLog.ShowText(Localization.Get("craft_in_progress"), type: InfoLogTextColor.Yellow);
                return;
            }
            // Each entry needs its value times amount, so 3 wood crafted 4 times needs 12, and
            // stock is looked up by the ingredient's runtime type. Every entry is checked before
            // any is taken, so a refused craft uses nothing.
            if (item.Recipe != null && item.Recipe.Any(r => player.Inventory.GetAmountResource(r.Key.GetType()) < r.Value * amount))
            {
                player.MainHud.InfoLog.ShowText(Localization.Get("not_enough_resources"), type: InfoLogTextColor.Red);
                return;
            }
            if (item.Recipe != null)
            {
                foreach (var ingredient in item.Recipe)
                {
                    player.Inventory.UseResource(ingredient.Key.GetType(), ingredient.Value * amount);
                }
            }
            player.CurrentCraftItem = item.Name;
            player.StartCraftTime = DateTime.Now;
            player.currentCraftItemAmount = amount;
            _progress = new CraftProgress();
            _progress.Init(item, amount);
            if (StartCraftAction != null)
            {
                StartCraftAction(item, amount);
            }
        }

        /// <summary>
        /// Goes on with a craft started before the game was loaded, which still needs the given
        /// seconds.
        /// </summary>
        public void ConditionCraft(ItemBase item, int remainingSeconds, int amount)
        {
            if (StartCraftAction != null)
            {
                StartCraftAction(item, amount);
            }
            // No CraftProgress is made here, so Update never finishes this craft; only the timer
            // does.
            StartCoroutine(FinishAfter(item, remainingSeconds, amount));
        }

        private IEnumerator FinishAfter(ItemBase item, int seconds, int amount)
        {
            yield return new WaitForSeconds(seconds);
            Finish(new ItemHolder(item, amount));
        }

        private void Update()
        {
            if (_progress != null && _progress.IsDone())
            {
                var crafted = _progress.GetItem();
                // Cleared before Finish so the next frame cannot finish the same craft twice.
                _progress = null;
                Finish(crafted);
            }
        }

        private void Finish(ItemHolder crafted)
        {
            _gameManager.Player.CurrentCraftItem = string.Empty;
            _gameManager.Player.currentCraftItemAmount = 1;
            if (EndCraftAction != null)
            {
                EndCraftAction(crafted.Item, crafted.Amount);
            }
        }
    }
}
