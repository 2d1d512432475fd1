/*
 * Adds no members to ItemBase; the empty constructor only runs ItemBase's.
 */
namespace Assets.Scripts.Models.Items
{
    public class EquipmentItem : ItemBase
    {
        public EquipmentItem()
        {
        }
    }
}
