namespace Assets.Scripts.Models.Items.ItemEffects
{
    /// <summary>
    /// Takes EffectPoints percent off every hit the wearer takes.
    /// </summary>
    public class ItemEffectDamageResistance : ItemEffect
    {
        public ItemEffectDamageResistance(float points)
        {
            EffectType = "Damage Res.";
            EffectPoints = points;
        }
    }
}
