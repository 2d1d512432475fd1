/*
 * Dialog with lock, unlock and close buttons, each of which closes the panel after showing at most
 * one HUD message.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.Environment
{
    public class CombinationLockPanel : UIView
    {
		
		public GameObject LockButton;
	    public GameObject UnlockButton;
        public GameObject CloseButton;


        /// <summary>
        /// Handlers are wired here, so the buttons do nothing until Init has run.
        /// </summary>
        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
			UIEventListener.Get(LockButton).onClick += OnLockClick;		
			UIEventListener.Get(UnlockButton).onClick += OnUnlockClick;
			UIEventListener.Get(CloseButton).onClick += OnCloseClick;
        }
		
		private void OnCloseClick(GameObject go)
		{
			Hide();
		}
		
		/// <summary>
		/// Unlock and lock only post a green localized message and close the panel; no lock or door
		/// state is changed in this class.
		/// </summary>
		private void OnUnlockClick(GameObject go)
        {
			GameManager.Player.MainHud.InfoLog.ShowText(Localization.Get("door_unlocked"), -1, InfoLogTextColor.Green);
			Hide();
        }
		
		
		private void OnLockClick(GameObject go)
        {
			GameManager.Player.MainHud.InfoLog.ShowText(Localization.Get("door_locked"), -1, InfoLogTextColor.Green);
			Hide();
        }
		
    }
}
