/*
 * An interactive world object that can be used only while it is not locked. It also exposes an
 * optional localization key, where an empty key counts as none.
 */
using Assets.Scripts.Models;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    public class UsableObject : MonoBehaviour, IBaseInteractive
    {
        public string IsNotUsingLocalization
        {
            get
            {
                // An empty key is turned into null, so callers only need a single null test.
                if (string.IsNullOrEmpty(IsNotUsingLocalizationKey))
                    return null;

                return IsNotUsingLocalizationKey;                
            }
        }

        public bool Locked;
        public string IsNotUsingLocalizationKey;

        /// <summary>
        /// Returns false without running the action when Locked is set; otherwise it runs the
        /// action and reports success.
        /// </summary>
        public bool Use()
        {
            if (!Locked)
            {
                StartAction();
                return true;
            }
            return false;
        }

        public bool IsUsing()
        {
            return true;
        }

        public void Hide()
        {

        }

        private void StartAction()
        {
        }
    }
}
