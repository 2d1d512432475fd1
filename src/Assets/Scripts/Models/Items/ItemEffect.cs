namespace Assets.Scripts.Models.Items
{
    /// <summary>
    /// A lasting effect of a worn item, named by EffectType, of EffectPoints strength.
    /// </summary>
    public class ItemEffect
    {
        public string EffectType { get; protected set; }
        public float EffectPoints { get; protected set; }
    }
}
