/*
 * Forwards session, screen and event logging to a GoogleAnalyticsV3 component found in the scene.
 * Every public call first runs the same lookup and quietly skips the log when no such component
 * exists.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class AnalyticsSystem : MonoBehaviour
    {
        private GoogleAnalyticsV3 _googleAnalytics;

        // Start session
        public void StartSession()
        {  
            if (PrepareAnalyticsSystem())
            {
                _googleAnalytics.StartSession();
            }
        }

        // Log screen
        public void LogScreen(string screen)
        {
            if (PrepareAnalyticsSystem())
            {
                _googleAnalytics.LogScreen(screen);
            }
        }

        // Log event
        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 1)
        {
            if (PrepareAnalyticsSystem())
            {
                _googleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, value);
            }
        }

        /// <summary>
        /// The scene is searched only while no tracker is cached, so a missing tracker is searched
        /// for again, and warned about, on each call until one appears.
        /// </summary>
        private bool PrepareAnalyticsSystem()
        {
            if (_googleAnalytics == null)
            {
                _googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
            }

            if (_googleAnalytics == null)
            {
                Debug.LogWarning("Analytics System Not Found");
            }

            return _googleAnalytics != null;
        }
    }
}
