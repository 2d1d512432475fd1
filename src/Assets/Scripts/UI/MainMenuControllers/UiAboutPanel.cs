/*
 * Sets the back button's only click handler to the inherited ShowMainMenu; assigning with =
 * replaces any earlier handlers.
 */
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
    public class UiAboutPanel : UiMenuPanel
    {
        public GameObject BackButton;

        void Start()
        {
            UIEventListener.Get(BackButton).onClick = ShowMainMenu;
        }
    }
}
