namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// What the first-person weapon animator is doing.
    /// </summary>
    public enum FireWeaponStates
    {
        Idle,
        Walk,
        Run,
        Move,
        Fire,
        Reload1,
        Reload2
    }
}
