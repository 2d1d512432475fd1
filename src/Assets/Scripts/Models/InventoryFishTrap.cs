/*
 * Turns a container into a trap that fills with fish over time while it rests on water. Start
 * repeats the container's start-up steps, picks a first random wait and checks for water. Update
 * advances a timer each frame, and each time the timer passes the wait it adds one fish unless ten
 * are already stored. Place checks for water again after the trap is put down.
 */
using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items.Food;
using UnityEngine;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// Ловушка для рыбы
    /// </summary>
    public class InventoryFishTrap : InventoryBox
    {
        private const int MaxGetFish = 10;

        /// <summary>
        /// Lower and upper bounds, in seconds, for the random wait between catches.
        /// </summary>
        public Vector2 GetFishTime = new Vector2(100f, 200f);
         
        private float _passedTime;

        private float _waitTime;
        private bool _inWater;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
        }

        void Start()
        {
            if (SelfInit)
            {
                FindGameManager();
                Init(_gameManager);
            }
            _maxHp = StrengthPoints;
            _waitTime = UnityEngine.Random.Range(GetFishTime.x, GetFishTime.y);
            CheckInWater();
        }

        private void CheckInWater()
        {
            RaycastHit hit;
            Physics.Raycast(transform.position, -Vector3.up, out hit, 10f);
            if (hit.collider != null && hit.collider.gameObject.tag == "Water")
            {
                _inWater = true;
            }
            else
            {
                _inWater = false;
            }
        }

        void Update()
        {
            IncrementTime();
        }

        public void IncrementTime()
        {
            if (!_inWater)
                return;

            // Time past the wait is dropped on reset: with a 150 s wait, the catch lands on the
            // first frame at or past 150 s, and the next count starts from zero.
            _passedTime += Time.deltaTime;
            if (_passedTime >= _waitTime)
            {
                _passedTime = 0f;
                _waitTime = UnityEngine.Random.Range(GetFishTime.x, GetFishTime.y);
                // At ten fish the interval still passes, but nothing is added.
                if (Inventory.GetAmountResource(typeof (Fish)) < MaxGetFish)
                {
                    Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Fish", 1));
                    
                }
            }
        }

        public override bool Place()
        {
            // The trap may now rest somewhere else, so the water check is run again.
            var placed = base.Place();
            CheckInWater();
            return placed;
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
