namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Colours of the HUD message line: news, warnings and failures.
    /// </summary>
    public enum InfoLogTextColor
    {
        Green,
        Yellow,
        Red
    }

}
