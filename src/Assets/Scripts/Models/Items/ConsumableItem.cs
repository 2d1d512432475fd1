/*
 * Marks items as usable and consumable in its constructor. It adds six stat effects, which
 * subclasses set through protected setters. Any effect a subclass does not set stays at 0.
 */
namespace Assets.Scripts.Models.Items
{
    public class ConsumableItem : ItemBase
    {
        public ConsumableItem()
        {
            Usable = true;
            Consumable = true;
        }

        public float HealthEffect { get; protected set; }
        public float HungerEffect { get; protected set; }
        public float ThirstEffect { get; protected set; }
        public float EnergyEffect { get; protected set; }
        public float ComfortEffect { get; protected set; }
        public float MoodEffect { get; protected set; }
    }
}
