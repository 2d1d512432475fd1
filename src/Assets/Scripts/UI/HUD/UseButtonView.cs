using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
    /// <summary>
    /// The Use button; its fill shows how long it has been held.
    /// </summary>
    public class UseButtonView : MonoBehaviour
    {
        public UISprite FillSprite;
    }
}
