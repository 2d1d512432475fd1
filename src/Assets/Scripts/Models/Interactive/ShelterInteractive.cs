/*
 * Gives a shelter hit points: the StrengthPoints value at start becomes the maximum, each Hit
 * subtracts the tool's damage, and the object is destroyed once the points reach zero or below.
 */
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// Класс логики шалаша
    /// </summary>
    public class ShelterInteractive : MonoBehaviour, IDestructibleThing
    {
        public float StrengthPoints;

        private float _maxHp;

        private void Start()
        {
            _maxHp = StrengthPoints;
        }

        public void Hit(ItemHolder item)
        {
            StrengthPoints -= item.Item.DamagePoints;
            // For example, 50 points hit three times for 20 drop to 30, then 10, then -10, which
            // destroys the shelter.
            if (StrengthPoints <= 0)
            {
                SelfDestroy();
            }
        }

        public float GetHp()
        {
            return StrengthPoints;
        }

        public  float GetMaxHp()
        {
            return  _maxHp;
        }

        void SelfDestroy()
        {
            Destroy(gameObject);
        }
    }
}
