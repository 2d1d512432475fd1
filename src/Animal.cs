/*
 * Part of the Animal component that adds a public, inspector-set AttackDamage value.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using UnityEngine;

public partial class Animal : MonoBehaviour
{
    public float AttackDamage;
}
