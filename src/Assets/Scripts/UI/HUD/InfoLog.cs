using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
    /// <summary>
    /// The HUD message line: the latest message in its colour, cleared after a while.
    /// </summary>
    public class InfoLog : MonoBehaviour
    {
        private const float DefaultShowTime = 3f;

        public UILabel Label;
        public Color GreenColor = Color.green;
        public Color YellowColor = Color.yellow;
        public Color RedColor = Color.red;

        private float _hideTime;

        /// <summary>
        /// A show time of -1 keeps the message for the default time.
        /// </summary>
        public void ShowText(string text, float showTime = -1, InfoLogTextColor type = InfoLogTextColor.Green)
        {
            Label.text = text;
            Label.color = type == InfoLogTextColor.Red ? RedColor : type == InfoLogTextColor.Yellow ? YellowColor : GreenColor;
            _hideTime = Time.time + (showTime < 0 ? DefaultShowTime : showTime);
        }

        private void Update()
        {
            if (Label.text.Length > 0 && Time.time >= _hideTime)
            {
                Label.text = string.Empty;
            }
        }
    }
}
