/*
 * Handles a cast of the rod: Use checks that the view from the screen centre hits water within
 * reach. A coroutine then waits a random bite time and adds one fish to the player's inventory.
 * The _fishing flag holds from the start of that wait to its end, so casting again while waiting
 * does nothing.
 */
using System.Collections;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.Mechanics
{
    /// <summary>
    /// The fishing rod in the player's hand: cast at water in front of the player, a fish bites
    /// after a while and goes into the inventory.
    /// </summary>
    public class FishrodController : MonoBehaviour
    {
        public float CastDistance = 20f;
        /// <summary>
        /// The shortest (x) and longest (y) wait in seconds before a bite; the defaults give a wait
        /// between 3 and 6 seconds.
        /// </summary>
        public Vector2 BiteTime = new Vector2(3f, 6f);

        private bool _fishing;

        public void Use()
        {
            var player = GetComponentInParent<PlayerViewController>();
            if (_fishing)
            {
                return;
            }
            RaycastHit hit;
            // The ray leaves the main camera through the middle of the viewport. Within
            // CastDistance it must hit a collider whose object is tagged Water.
            if (!Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)), out hit, CastDistance)
                || hit.collider.gameObject.tag != "Water")
            {
                player.MainHud.InfoLog.ShowText(Localization.Get("need_water_to_fish"), type: InfoLogTextColor.Yellow);
                return;
            }
            StartCoroutine(Fish(player));
        }

        private IEnumerator Fish(PlayerViewController player)
        {
            _fishing = true;
            yield return new WaitForSeconds(Random.Range(BiteTime.x, BiteTime.y));
            // The flag is cleared before the inventory is tried, so a full inventory still ends
            // the cast; in that case the fish is lost and a red message is shown.
            _fishing = false;
            var fish = FactoryManager.ItemHolderFactory.GetItem("Fish");
            if (player.Inventory.Add(fish))
            {
                player.MainHud.InfoLog.ShowText("+1 " + Localization.Get(fish.Item.LocalizedName));
            }
            else
            {
                player.MainHud.InfoLog.ShowText(Localization.Get("no_place_in_inventory"), type: InfoLogTextColor.Red);
            }
        }
    }
}
