/*
 * A fence with 2000 hit points that loses the DamagePoints of each item that hits it. Its
 * GameObject is destroyed once the hit points reach zero or less.
 */
using Assets.Scripts.Models;
using Assets.Scripts.Controllers;
using Assets.Scripts.UI;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class FenceDestructible : MonoBehaviour, IDestructibleThing
    {
        private float _maxHp;
        private float _currentHp;

        void Start()
        {
            // Hit points are fixed here, not set in the inspector. An item dealing 50 damage needs
            // 40 hits.
            _maxHp = 2000f;
            _currentHp = _maxHp;
        }

        public void Hit(ItemHolder item)
        {
            _currentHp -= item.Item.DamagePoints;
            if (_currentHp <= 0)
            {
                SelfDestroy();
            }
        }

        public float GetHp()
        {
            return _currentHp;
        }

        public float GetMaxHp()
        {
            return _maxHp;
        }

        void SelfDestroy()
        {
            Destroy(gameObject);
        }


    }
}
