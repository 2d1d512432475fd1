/*
 * Lists the states a pet can be in.
 */
namespace Assets.Scripts.Models.Pets
{
    public enum PetState
    {
        Idle,
        Creep,
        Walk,
        Run,
        Seat
    }
}
