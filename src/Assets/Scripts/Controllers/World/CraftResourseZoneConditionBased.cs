/*
 * A resource zone whose spawn chance can depend on a saved condition. Spawning is delayed, with a
 * poll once a second, until save data with conditions is loaded. If the named condition exists and
 * equals Value, AppearPercent is replaced by ConditionBasedAppearPercent before the base spawn
 * runs.
 */
namespace Assets.Scripts.Controllers.World
{
    using System.Collections;

    using UnityEngine;

    public class CraftResourseZoneConditionBased : CraftResourseZone
    {
        #region Public Fields
        public string Condition;
        public bool Value;
        public float ConditionBasedAppearPercent;

        #endregion Public Fields

        #region Unity lifecycle

        protected override void SpawnResources()
        {
            StartCoroutine(DelayedSpawnResouces());
        }


        private IEnumerator DelayedSpawnResouces()
        {
            while(_gameManager.SaveLoadManager == null || _gameManager.SaveLoadManager.CurrentProgress == null || _gameManager.SaveLoadManager.CurrentProgress.Conditions == null)
            {
                yield return new WaitForSeconds(1);
            }
            if (_gameManager.SaveLoadManager.IsConditionExist(Condition) && _gameManager.SaveLoadManager.GetConditionState(Condition) == Value)
            {
                AppearPercent = ConditionBasedAppearPercent;
            }
            // Runs in both cases; when the condition is absent or differs, the base AppearPercent
            // is left as it was.
            base.SpawnResources();
        }
        #endregion Unity lifecycle
    }
}
