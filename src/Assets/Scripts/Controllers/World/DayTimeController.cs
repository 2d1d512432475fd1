/*
 * Drives the sun, the sky and the foliage tint from the world's day-night cycle, and can also
 * cycle the weather. Start finds the WorldController by object name and the player by tag. Each
 * frame, Update aims the sun at the player and copies the camera pivot's transform onto the skybox
 * camera. It also sets the sky's time of day and tints every tree material from the sun gradient.
 * When ChangeWeatherByTime is set, ChangeWeather loops for the component's lifetime. It waits
 * longer the calmer the current weather is, then asks SkyWeather to change.
 */
namespace Assets.Scripts.Controllers.World
{
    using System.Collections;
    using System.Collections.Generic;

    using Assets.Scripts.Models;

    using UnityEngine;

    public class DayTimeController : MonoBehaviour
    {

        #region Public Fields

        public Light Sun;
        public Sky SkyController;
        public SkyWeather SkyWeatherController;

        public List<Material> TreesMaterial;
        public Gradient SunColorGradient;

        public GameObject SkyboxCamera;

        /// <summary>
        /// Read only in Start, so changing it later neither starts nor stops the weather loop.
        /// </summary>
        public bool ChangeWeatherByTime = true;

        #endregion Public Fields

        #region Private Fields

        private WorldController _worldController;
        private FpsControls _playerControls;

        /// <summary>
        /// Cycle fraction from the WorldController, multiplied by 24 for the sky's hour; 0.5 gives
        /// TimeOfDay 12 and samples the gradient at its midpoint.
        /// </summary>
        private float _cyclePercentSmooth;

        private PlayerViewController _playerView;

        #endregion Private Fields

        #region Unity lifecycle

        private void Start()
        {
            this._worldController = GameObject.Find("WorldController").GetComponent<WorldController>();

            var player = GameObject.FindWithTag("Player");
            if (player != null)
            {
                this._playerControls = player.GetComponent<FpsControls>();
                _playerView = player.GetComponent<PlayerViewController>();
            }

            if (ChangeWeatherByTime)
            {
                StartCoroutine(ChangeWeather());
            }
        }

        /// <summary>
        /// Waits 120–150 s while Stormy, 200–300 s while Cloudy and 400–600 s for any other type,
        /// then triggers a change. The new type decides the length of the next wait.
        /// </summary>
        private IEnumerator ChangeWeather()
        {
            while (true)
            {
                if(SkyWeatherController.Type == SkyWeather.WeatherType.Stormy)
                {
                    yield return new WaitForSeconds(Random.Range(120f, 150f));
                }
                else if (SkyWeatherController.Type == SkyWeather.WeatherType.Cloudy)
                {
                    yield return new WaitForSeconds(Random.Range(200f, 300f));
                }
                else
                {
                    yield return new WaitForSeconds(Random.Range(400f,600f));
                }
               

                if (SkyWeatherController != null)
                {
                    this.SkyWeatherController.ChangeWeather(this._playerView);
                }
            }
        }

        private void Update()
        {
            if (this._worldController != null)
            {
                // The sun and skybox camera follow the player only if a Player-tagged object was
                // found in Start.
                if (this._playerControls != null)
                {
                    this.Sun.transform.LookAt(this._playerControls.transform);
                    if (this.SkyboxCamera != null)
                    {
                        SkyboxCamera.transform.rotation = this._playerControls.CameraPivot.transform.rotation;
                        SkyboxCamera.transform.position = this._playerControls.CameraPivot.transform.position;
                    }
                }

                _cyclePercentSmooth = this._worldController.GetDayNightCycleSmoothPercent();
                SkyController.Cycle.TimeOfDay = _cyclePercentSmooth * 24;

                var color = SunColorGradient.Evaluate(_cyclePercentSmooth);
                foreach (var material in TreesMaterial)
                {
                    // Sets the color on the shared material assets themselves, so every renderer
                    // that uses them is tinted at once.
                    material.SetColor("_Color", color);
                }
            }
        }

        /// <summary>
        /// Ends the endless ChangeWeather loop when this component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        #endregion Unity lifecycle
    }
}
