/*
 * Turns an item that was dragged from an inventory slot, quick slot or equipment slot and released
 * on this drop area into a world object. DropObject empties the source slot, and CreateWorldObject
 * spawns the item at the player's drop spawn place. Init must run first, because spawning reads
 * the game manager.
 */
using UnityEngine;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.UI.InventoryControllers
{
	public class DropPlaceController : MonoBehaviour 
	{
		private GameManager _gameManager;

		public void Init(GameManager gameManager)
		{
			_gameManager = gameManager;
		}

		private void OnDrop(GameObject go)
		{
			DropObject(go);
		}

		private void DropObject(GameObject go)
		{
			var slotController = go.GetComponent<InventorySlotController>();
			if (slotController != null && slotController.Item != null)
			{
				// The holder is taken before Remove, so spawning does not depend on what the slot
				// reports afterwards.
				var itemHolder = slotController.Item;
				slotController.Inventory.Remove(itemHolder);
				CreateWorldObject(itemHolder);
			}

			var quickSlotController = go.GetComponent<QuickSlotController>();
			if (quickSlotController != null && quickSlotController.Item != null)
			{
				CreateWorldObject(quickSlotController.Item);
				quickSlotController.Item = null;
				quickSlotController.UpdateView();
			}

			var equipSlotController = go.GetComponent<EquipmentSlotController>();
			if (equipSlotController != null && equipSlotController.Item != null)
			{
				CreateWorldObject(equipSlotController.Item);
				equipSlotController.Item = null;
				equipSlotController.UpdateView();
			}
		}

		public void CreateWorldObject(ItemHolder item)
		{
			_gameManager.WorldObjectsCreator.CreateWorldItem(item, _gameManager.Player.DropObjectSpawnPlace.transform.position, Vector3.zero, -1);			
		}
	}
}
