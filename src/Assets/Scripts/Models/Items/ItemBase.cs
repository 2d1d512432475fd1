using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;

namespace Assets.Scripts.Models.Items
{
    /// <summary>
    /// Base of every item. Each item class fills these values in its constructor; the factories
    /// find an item by its Name.
    /// </summary>
    public class ItemBase
    {
        public string Name { get; protected set; }
        public string LocalizedName { get; protected set; }
        public string LocalizedType { get; protected set; }
        public string Description { get; protected set; }
        public string IconSprite { get; protected set; }

        /// <summary>
        /// Resources path of the object dropped into the world; items without one drop as
        /// DefaultPrefab.
        /// </summary>
        public string Prefab { get; protected set; }
        public string DefaultPrefab { get; protected set; }
        public string InHandPrefab { get; protected set; }
        public string GroundPlacementPrefab { get; protected set; }
        public string GroundPlacementTemplatePrefab { get; protected set; }
        public string GardenPlacedPrefab { get; protected set; }
        public bool GardenPlacedPrefabIsSingle { get; protected set; }
        public Dictionary<ItemBase, int> GardenResult { get; protected set; }

        /// <summary>
        /// Name of the item that a full packing leaves after use, or that an empty packing becomes
        /// when filled.
        /// </summary>
        public string PackingItem { get; protected set; }
        public bool IsFullPacking { get; protected set; }
        public bool IsEmptyPacking { get; protected set; }

        public ItemCategory Category { get; protected set; }
        public ClothingCategory ClothingCategory { get; protected set; }
        public bool IsStackable { get; protected set; }
        public bool Usable { get; protected set; }
        public bool Consumable { get; protected set; }
        public int ShopPrice { get; protected set; }

        /// <summary>
        /// Seconds to craft one item, and the items taken for it.
        /// </summary>
        public int CraftTime { get; protected set; }
        public Dictionary<ItemBase, int> Recipe { get; protected set; }

        /// <summary>
        /// What one item gives in the converters that its ItemConverterTypes name, and the fuel
        /// values of items that burn.
        /// </summary>
        public Dictionary<ItemBase, int> CookingResult { get; protected set; }
        public List<ItemConverterType> ItemConverterTypes { get; protected set; }
        public float EnergyOfBurning { get; protected set; }
        public float TimeOfBurning { get; protected set; }
        public float EnergyToCook { get; protected set; }

        /// <summary>
        /// -1 means the item never wears out.
        /// </summary>
        public int Durability { get; protected set; }
        public int CurrentDurability { get; set; }

        public float DamagePoints { get; protected set; }
        public float AttackTime { get; protected set; }
        public int MaxMagazine { get; protected set; }
        public int CurrentMagazine { get; set; }
        public string DrySound { get; protected set; }
        public string ShootSound { get; protected set; }
        public string ReloadSound { get; protected set; }

        /// <summary>
        /// A mining tool gathers from the resource types it lists, its yield scaled by
        /// GetResourceFactor.
        /// </summary>
        public bool MiningItem { get; protected set; }
        public IEnumerable<CraftResourceType> MiningTypes { get; protected set; }
        public float GetResourceFactor { get; protected set; }

        public ItemEffect ItemEffect { get; protected set; }

        public ItemBase()
        {
            DefaultPrefab = "Prefabs/Items/DefaultItem";
            Durability = -1;
            CurrentDurability = -1;
            GetResourceFactor = 1f;
            MiningTypes = new List<CraftResourceType>();
        }
    }
}
