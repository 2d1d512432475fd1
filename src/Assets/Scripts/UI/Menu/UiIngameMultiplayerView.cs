/*
 * Drives the in-game multiplayer window with invite, show-invites and close buttons. Init wires
 * the clicks and registers the view as the lobby listener on the player's local multiplayer
 * controller, so that controller can call HideLobby to close the window. Invite and accept clicks
 * go to that controller and record in GameManager.CurrentMultiplayerMode whether this device acts
 * as Host or Slave.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.UI.Menu;
using UnityEngine;
using Assets.Scripts.Models;
using System;
using Assets.Scripts.UI.MainMenuControllers;
using Soomla.Store;
using Random = System.Random;

namespace Assets.Scripts.UI.Menu
{
    public class UiIngameMultiplayerView : UIView, MPLobbyListener
    {
        public GameObject CloseWindowButton;
        public GameObject InviteButton;
        public GameObject ShowInvitesButton;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            Hideable = true;
            UIEventListener.Get(InviteButton).onClick += OnInviteClicked;           
            UIEventListener.Get(ShowInvitesButton).onClick += ShowInvitesClicked;         
            UIEventListener.Get(CloseWindowButton).onClick += OnCloseClicked;
            gameManager.Player.LocalMultiplayerController.LobbyListener = this;
        }

        /// <summary>
        /// When the player is not authenticated, only a silent sign-in is attempted. This click
        /// starts no invitation and leaves the mode unchanged.
        /// </summary>
        private void OnInviteClicked(GameObject go)
        {
            if (GameManager.Player.LocalMultiplayerController.IsAuthenticated())
            {
                GameManager.Player.LocalMultiplayerController.StartFriendsInvitation();
                GameManager.CurrentMultiplayerMode = MultiplayerMode.Host;
            }
            else
            {
                GameManager.Player.LocalMultiplayerController.TrySilentSignIn();
            }
        }

        /// <summary>
        /// The mode is set to Slave right after the accept call, whatever that call's outcome.
        /// </summary>
        private void ShowInvitesClicked(GameObject go)
        {
            GameManager.Player.LocalMultiplayerController.AcceptFriendInvite();
            GameManager.CurrentMultiplayerMode = MultiplayerMode.Slave;
        }
        
        private void OnCloseClicked(GameObject go)
        {
            Hide();
        }

        #region MPLobbyListener implementation

        /// <summary>
        /// Status messages are ignored, so this window never shows lobby text.
        /// </summary>
        public void SetLobbyStatusMessage(string message)
        {
        }

        public void HideLobby()
        {
            Hide();
        }

        #endregion
    }
}
