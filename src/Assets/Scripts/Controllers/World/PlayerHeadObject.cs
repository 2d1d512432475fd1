/*
 * Relays water state from the head object to the player. UnderWater toggles the effect object, the
 * FpsControls underwater mode and the player's IsUnderWater flag. InWaterMode sets only the
 * FpsControls in-water flag.
 */
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    public class PlayerHeadObject : MonoBehaviour
    {
        public PlayerViewController Player;
        public GameObject UnderWaterEffect;

        public void UnderWater(bool under)
        {
            UnderWaterEffect.SetActive(under);
            Player.gameObject.GetComponent<FpsControls>().UnderWaterMode = under;
            Player.IsUnderWater = under;
        }

        public void InWaterMode(bool inWater)
        {
            Player.gameObject.GetComponent<FpsControls>().InWaterMode = inWater;
        }
    }
}
