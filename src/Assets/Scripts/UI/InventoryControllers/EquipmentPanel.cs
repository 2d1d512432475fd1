/*
 * Shows the player's four equipment slots and a protection bar filled from the damage resistance
 * of the worn items. Init binds each slot to the player's inventory, gives it a name and a type,
 * hooks its view refresh to UpdateShieldProgress and then refreshes it, so the bar is correct as
 * soon as the panel opens. ChangeDurability wears every slot and then redraws them. The panel
 * destroys its own object once the player is dead.
 */
namespace Assets.Scripts.UI.InventoryControllers
{
    public class EquipmentPanel : UIView
    {
        public DropPlaceController DropPlace;

        public EquipmentSlotController HatSlot;
        public EquipmentSlotController VestSlot;
        public EquipmentSlotController PantsSlot;
        public EquipmentSlotController BootsSlot;

        public UISprite ProgressSpite;
        
        public override void Init(Controllers.GameManager gameManager)
        {
            base.Init(gameManager);
            CenterSideSingle = false;
            LeftSideSingle = true;

            Hideable = true;
            
            // The drop area needs the game manager before any item can be spawned from it.
            DropPlace.Init(gameManager);

            HatSlot.Init(gameManager, gameManager.Player.Inventory, this);
            HatSlot.SlotName = "Helmet";
            // SlotType must be set before UpdateView, because a slot reads its item from the
            // inventory field chosen by its type.
            HatSlot.SlotType = EquipmentSlotType.Hat;
            HatSlot.OnUpdateViewAction += UpdateShieldProgress;
            HatSlot.UpdateView();

            VestSlot.Init(gameManager, gameManager.Player.Inventory, this);
            VestSlot.SlotName = "Vest";
            VestSlot.SlotType = EquipmentSlotType.Vest;
            VestSlot.OnUpdateViewAction += UpdateShieldProgress;
            VestSlot.UpdateView();

            PantsSlot.Init(gameManager, gameManager.Player.Inventory, this);
            PantsSlot.SlotName = "Pants";
            PantsSlot.SlotType = EquipmentSlotType.Pants;
            PantsSlot.OnUpdateViewAction += UpdateShieldProgress;
            PantsSlot.UpdateView();

            BootsSlot.Init(gameManager, gameManager.Player.Inventory, this);
            BootsSlot.SlotName = "Boots";
            BootsSlot.SlotType = EquipmentSlotType.Boots;
            BootsSlot.OnUpdateViewAction += UpdateShieldProgress;
            BootsSlot.UpdateView();


        }

        /// <summary>
        /// Sums the EffectPoints of each worn item whose effect type is "Damage Res.", caps the
        /// total at 100 and shows it as a fill from 0 to 1. For example, 20 + 35 + 60 = 115 is
        /// capped to 100, which is a full bar, while 40 gives 0.4. The parameter lets this method
        /// be subscribed to each slot's OnUpdateViewAction and also be called with no argument.
        /// </summary>
        public void UpdateShieldProgress(EquipmentSlotController slot = null)
        {
            float protectionLevel = 0;

            if (HatSlot != null && HatSlot.Inventory != null && HatSlot.Item != null && HatSlot.Item.Item != null
                && HatSlot.Item.Item.ItemEffect != null && HatSlot.Item.Item.ItemEffect.EffectType == "Damage Res.")
            {
                protectionLevel += HatSlot.Item.Item.ItemEffect.EffectPoints;
            }

            if (VestSlot != null && VestSlot.Inventory != null && VestSlot.Item != null && VestSlot.Item.Item != null
                && VestSlot.Item.Item.ItemEffect != null && VestSlot.Item.Item.ItemEffect.EffectType == "Damage Res.")
            {
                protectionLevel += VestSlot.Item.Item.ItemEffect.EffectPoints;
            }

            if (PantsSlot != null && PantsSlot.Inventory != null && PantsSlot.Item != null && PantsSlot.Item.Item != null
                && PantsSlot.Item.Item.ItemEffect != null && PantsSlot.Item.Item.ItemEffect.EffectType == "Damage Res.")
            {
                protectionLevel += PantsSlot.Item.Item.ItemEffect.EffectPoints;
            }

            if (BootsSlot != null && BootsSlot.Inventory != null && BootsSlot.Item != null && BootsSlot.Item.Item != null
                && BootsSlot.Item.Item.ItemEffect != null && BootsSlot.Item.Item.ItemEffect.EffectType == "Damage Res.")
            {
                protectionLevel += BootsSlot.Item.Item.ItemEffect.EffectPoints;
            }

            if (protectionLevel > 100)
                protectionLevel = 100;

            ProgressSpite.fillAmount = protectionLevel / 100f;
        }

        public void UpdateView()
        {
            HatSlot.UpdateView();
            VestSlot.UpdateView();
            PantsSlot.UpdateView();
            BootsSlot.UpdateView();
            UpdateShieldProgress();
        }

        /// <summary>
        /// A slot whose item breaks is cleared by its own ChangeDurability, so the redraw
        /// afterwards hides that item and recomputes the bar.
        /// </summary>
        public void ChangeDurability()
        {
            HatSlot.ChangeDurability();
            VestSlot.ChangeDurability();
            PantsSlot.ChangeDurability();
            BootsSlot.ChangeDurability();
            UpdateView();
        }

        private void Update()
        {
            if (GameManager.Player.IsDead && IsShowing)
            {
                IsShowing = false;
                Destroy(gameObject);
            }
        }
    }
}
