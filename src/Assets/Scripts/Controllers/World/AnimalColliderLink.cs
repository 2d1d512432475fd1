/*
 * Sits on a collider so hit code can reach the owning Animal, or the Hunter when IsHunter is set.
 */
namespace Assets.Scripts.Controllers.World
{
    using Assets.Scripts.Models.Enemies;

    using UnityEngine;

    public class AnimalColliderLink : MonoBehaviour
    {
        #region Public Fields

        public Animal Animal;
        public Hunter Hunter;
        public bool IsHunter;

        #endregion Public Fields
    }
}
