/*
 * Holds scene references to a menu button's parts, including an object and a label for showing a
 * reward.
 */
using UnityEngine;
namespace Assets.Scripts.UI.MainMenuControllers
{
    public class UiMenuButton : MonoBehaviour 
    {
        public GameObject Root;
        public UISprite Background;
        public UISprite Icon;
        public UILabel Label;
        public GameObject RewardObject;
        public UILabel RewardLabel;
    }
}
