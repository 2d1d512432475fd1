/*
 * A world item that, when ActivateCondition is called, stores ValueToSet under the Condition key
 * in the save/load manager's condition states.
 */
namespace Assets.Scripts.Controllers.CraftResources
{
    public class WorldItemConditionSwitcher : WorldItem
    {
        public string Condition;
        public bool ValueToSet;

        public void ActivateCondition()
        {
            _gameManager.SaveLoadManager.SetConditionState(Condition, ValueToSet);
        }
    }
}
