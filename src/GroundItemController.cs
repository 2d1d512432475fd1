/*
 * Gives a scene object a settable IslandName string.
 */
using Assets.Scripts.Models.Items;
using UnityEngine;

public class GroundItemController : MonoBehaviour {

    public string           IslandName { get; set; }
}
