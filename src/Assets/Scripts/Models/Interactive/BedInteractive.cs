/*
 * A bed that opens the sleep panel when used, takes item damage until destroyed, and can be
 * carried by the player. Grab and Place work as a pair: Grab stores the current parent and Place
 * restores it. IsUsing reports true while the bed is carried.
 */
using UnityEngine;

using Assets.Scripts.Models;
using Assets.Scripts.Controllers;
using Assets.Scripts.UI;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Interactive;

namespace Assets.Scripts.Models.Interactive
{
    public class BedInteractive : MonoBehaviour, IDestructibleThing, IBaseInteractive, IMoveable
    {
        public string IsNotUsingLocalization
        {
            get { return "cant_sleep"; }
        }

        public float StrengthPoints;
        private float _maxHp;
        private GameManager _gameManager;
        private GameObject _panelPrefab;
        private Transform _oldParentTransform;
        private bool _isUsing;

        private void Start()
        {
            _gameManager = FindObjectOfType<GameManager>();
            // Overrides any inspector value, so every bed starts with 250 strength, and that value
            // becomes its maximum.
            StrengthPoints = 250f;
            _maxHp = StrengthPoints;
        }


        private void Update()
        {
            
        }

        public bool Use()
        {
            // Sleeping is refused when PlayerPrefs flags the current islands as another player's
            // with the value 1.
            var anotherPlayerIslands = PlayerPrefs.GetInt("AnotherPlayerIslands", 0) == 1;
            if(anotherPlayerIslands)
            {
                return false;
            }

            // The panel prefab is loaded from Resources once and cached. Each Use passes it to
            // ShowView and initializes the returned view.
            if (_panelPrefab == null)
            {
                _panelPrefab = Resources.Load<GameObject>("Prefabs/UI/SleepInBedPanel");
            }

            var view = _gameManager.DisplayManager.ShowView(_panelPrefab, null);
            view.Init(_gameManager);

            return true;
        }

        public bool IsUsing()
        {
            return _isUsing;
        }

        public void Hide()
        {
            
        }

        public void Hit(ItemHolder item)
        {
            StrengthPoints -= item.Item.DamagePoints;
            if (StrengthPoints <= 0)
            {
                SelfDestroy();
            }
        }

        public float GetHp()
        {
            return StrengthPoints;
        }

        public float GetMaxHp()
        {
            return _maxHp;
        }

        #region Moveable

        /// <summary>
        /// Parents the bed to the player's drop spot with a zeroed local pose so it follows the
        /// player. The Rigidbody is made kinematic so physics does not move it while carried.
        /// </summary>
        public bool Grab(PlayerViewController player)
        {
            _isUsing = true;
            _oldParentTransform = transform.parent;
            transform.parent = player.DropObjectSpawnPlace.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            GetComponent<Rigidbody>().isKinematic = true;
            return true;
        }

        public bool Place()
        {
            _isUsing = false;
            // Changing the parent keeps the world pose, so the bed stays where the player left it
            // and physics resumes from there. Without a prior Grab the stored parent is null, and
            // the bed moves to the scene root.
            transform.parent = _oldParentTransform;
            GetComponent<Rigidbody>().isKinematic = false;
            return true;
        }

        #endregion

        void SelfDestroy()
        {
            Destroy(gameObject);
        }


    }
}
