using System.Collections;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.UI.MainMenuControllers;
using UnityEngine;

namespace Assets.Scripts.Multiplayer
{
    public class UiMultiplayerMenu : UiMenuPanel
    {
        public GameObject InviteFriendButton;
        public GameObject AcceptInviteButton;
        public GameObject RandomMatchButton;
        public GameObject BackButton;

        void Start()
        {
            UIEventListener.Get(InviteFriendButton).onClick = go => StartCoroutine(StartFriendsGame(MultiplayerMode.Host));
            UIEventListener.Get(AcceptInviteButton).onClick = go => StartCoroutine(StartFriendsGame(MultiplayerMode.Slave));
            UIEventListener.Get(RandomMatchButton).onClick = RandomMatchClicked;
            UIEventListener.Get(BackButton).onClick = ShowMainMenu;
        }

        /// <summary>
        /// Visits a random player's island: the game loads that player's online save there.
        /// </summary>
        private void RandomMatchClicked(GameObject go)
        {
            Hide();
            PlayerPrefs.SetInt("AnotherPlayerIslands", 1);
            Application.LoadLevel("SmallIsland");
        }

        /// <summary>
        /// The game starts on the last island; once its player is set up and its resources are laid out,
        /// a friends game is hosted or joined there, as the in-game lobby's Invite and Show-invites
        /// buttons do.
        /// </summary>
        private IEnumerator StartFriendsGame(MultiplayerMode mode)
        {
            PlayerPrefs.SetInt("AnotherPlayerIslands", 0);
            Application.LoadLevel(PlayerPrefs.GetString("LastIsland", "SmallIsland"));
            GameManager gameManager = null;
            while (gameManager == null || gameManager.Player == null)
            {
                yield return null;
                var found = GameObject.FindWithTag("GameManager");
                gameManager = found == null ? null : found.GetComponent<GameManager>();
            }
            var zones = Object.FindObjectOfType<ResourceSpawnZonesAgregator>();
            while (zones != null && !zones.IsLaidOut)
            {
                yield return null;
            }
            var controller = gameManager.Player.LocalMultiplayerController;
            if (!controller.IsAuthenticated())
            {
                controller.TrySilentSignIn();
            }
            if (mode == MultiplayerMode.Host)
            {
                controller.StartFriendsInvitation();
            }
            else
            {
                controller.AcceptFriendInvite();
            }
            gameManager.CurrentMultiplayerMode = mode;
            Hide();
        }
    }
}
