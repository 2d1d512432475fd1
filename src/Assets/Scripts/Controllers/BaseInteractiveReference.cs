/*
 * Stands in for another object's IBaseInteractive component and forwards calls to it, so a
 * separate object can trigger the same interaction. Hide does nothing.
 */
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class BaseInteractiveReference : MonoBehaviour, IBaseInteractive
    {
        public GameObject MainInteractiveObject;
        /// <summary>
        /// Unlike Use and IsUsing, this property does not check for null, so MainInteractiveObject
        /// must carry an IBaseInteractive component.
        /// </summary>
        public string IsNotUsingLocalization { get { return MainInteractiveObject.GetComponent<IBaseInteractive>().IsNotUsingLocalization; } }

        public bool Use()
        {
            var baseInteractiveObject = MainInteractiveObject.GetComponent<IBaseInteractive>();
            // A missing target is logged and reported as false rather than thrown.
            if (baseInteractiveObject != null)
            {
                return baseInteractiveObject.Use();
            }

            Debug.LogError("Main interactive object not found");
            return false;
        }

        public bool IsUsing()
        {
            var baseInteractiveObject = MainInteractiveObject.GetComponent<IBaseInteractive>();
            if (baseInteractiveObject != null)
            {
                return baseInteractiveObject.IsUsing();
            }

            Debug.LogError("Main interactive object not found");
            return false;
        }

        public void Hide()
        {

        }
    }
}
