namespace Assets.Scripts.Models
{
    /// <summary>
    /// The animations of the partner's avatar, sent as int.
    /// </summary>
    public enum PlayerAnimationType
    {
        Idle = 0,
        Walk,
        Run,
        MeleeAttack,
        Jump,
        BowAttack
    }
}
