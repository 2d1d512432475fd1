using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using UnityEngine;

/// <summary>
/// Habitat and Player are assigned by AnimalHabitatController right after spawning.
/// </summary>
public abstract class Animal : MonoBehaviour
{
    public float AttackDamage;
    public AnimalHabitatController Habitat;
    public PlayerViewController Player;
}
