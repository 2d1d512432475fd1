namespace Assets.Scripts.Controllers.World
{
    using Assets.Scripts.Models;

    using UnityEngine;

    /// <summary>
    /// The weather: a change picks another kind at random; a storm brings rain and thunder.
    /// </summary>
    public class SkyWeather : MonoBehaviour
    {
        public enum WeatherType
        {
            Sunny,
            Cloudy,
            Stormy
        }

        public WeatherType Type;

        public void ChangeWeather(PlayerViewController player)
        {
            var next = (WeatherType)Random.Range(0, 2);
            Type = next >= Type ? next + 1 : next;
            if (player != null)
            {
                player.RainObject.SetActive(Type == WeatherType.Stormy);
                if (Type == WeatherType.Stormy)
                {
                    player.GameManager.SoundManager.PlaySound("thunder");
                }
            }
        }
    }
}
