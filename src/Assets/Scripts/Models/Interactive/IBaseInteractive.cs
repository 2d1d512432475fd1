namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A world object that the Use button works: Use returns false when it cannot be used, and
    /// IsNotUsingLocalization names the message shown then.
    /// </summary>
    public interface IBaseInteractive
    {
        string IsNotUsingLocalization { get; }
        bool Use();
        bool IsUsing();
        void Hide();
    }

    /// <summary>
    /// A world object that the player can pick up (hold Use) and put down again.
    /// </summary>
    public interface IMoveable
    {
        bool Grab(PlayerViewController player);
        bool Place();
    }
}
