using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    /// <summary>
    /// A category tab of the craft panel; its background shows whether it is selected.
    /// </summary>
    public class CraftCategoryController : MonoBehaviour
    {
        public ItemCategory Category;
        public UISprite Background;
    }
}
