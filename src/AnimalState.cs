/// <summary>
/// What an animal, zombie or hunter is doing.
/// </summary>
public enum AnimalState
{
    Idle,
    Walk,
    Run,
    Attack,
    Hit,
    Dead,
    Feed,
    Dance
}
