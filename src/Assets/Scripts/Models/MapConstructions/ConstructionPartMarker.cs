/*
 * Marks one placed construction part and makes it destructible. Init is called by the stage
 * controller when the part is set; it links the part to that stage and records the maximum HP.
 * Hits work like those on other destructibles. When the part is destroyed, it first empties its
 * stage slot, then drops 80% of its item's recipe through the foundation's GameManager.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionPartMarker : MonoBehaviour, IDestructibleThing
    {
        public string ConstructionItemId;
        public float StrengthPoints;
        public GameObject WindowPlacer;
        public GameObject DoorPlacer;
        
        private float _maxHp;
        private ConstructionStageController _stagecontroller;
        
        public void Init(ConstructionStageController stageController)
        {
            _stagecontroller = stageController;
            _maxHp = StrengthPoints;
        }

        public void Hit(ItemHolder item)
        {
            if (item.Item.Name == "Crowbar" && !PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
            {
                StrengthPoints = 0;
                SelfDestroy();
            }
            else
            {
                StrengthPoints -= item.Item.DamagePoints;
                if (StrengthPoints <= 0)
                {
                    SelfDestroy();
                }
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
        public void SelfDestroy()
        {
            // Clearing the slot first reopens its collider in construction mode and sends the
            // removal message.
            _stagecontroller.PartWasDestroyed(this);
            var itBase = FactoryManager.ItemBaseFactory.GetItem(ConstructionItemId);
            var gameManager = _stagecontroller.ParentFoundation.GameManager;
            foreach (var item in itBase.Recipe)
            {
                var newItem = new ItemHolder(item.Key, Mathf.FloorToInt(item.Value * 0.8f));
                gameManager.WorldObjectsCreator.CreateWorldItem(newItem, transform.position, Vector3.zero, -1);
            }
            Destroy(gameObject);
        }

        public void Clear()
        {
            // Removes the object with no drops and without touching the stage, so callers must
            // clear the slot themselves.
            Destroy(gameObject);
        }
    }
}
