/*
 * Shows a looping slideshow of help pages, each built from a key in a fixed list. For example, the
 * key well selects the sprite help_image_well and the localized text help_description_well. Init
 * wires the close, previous and next buttons, records the icon's starting height and shows the
 * first page. Init also locks player movement unless it is already locked. CloseWindow unlocks it
 * only in that case, so a lock set elsewhere stays in place.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.UI.Menu
{

    public class UiHelperScreenView : UIView
    {
        public GameObject CloseWindowButton;
        public GameObject PrevButton;
        public GameObject NextButton;
        public UISprite IconSprite;
        public UILabel DescriptionLabel;

        private List<string> _helpersList;
        private int _helperIndex;

        private bool _playerLock;

        /// <summary>
        /// Every page's image is resized to this height, so help images of different sizes share
        /// one height.
        /// </summary>
        private int _startImageHeight;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;
            UIEventListener.Get(PrevButton).onClick += PrevButtonClicked;
            UIEventListener.Get(NextButton).onClick += NextButtonClicked;

            _startImageHeight = IconSprite.height;

            _helpersList = new List<string> {
                "base_resources",
                "resource_mining",
                "weapon_craft",
                "cloth",
                "player_stats",
                "inventory",
                "well",
                "campfire",
                "furnace",
                "ore",
                "building_construction"
            };
            _helperIndex = 0;

            RefreshHelperInfo();

            if (!gameManager.Player.MoveController.Locked)
            {
                GameManager.Player.MoveController.Locked = true;
                _playerLock = true;
            }
        }

        void PrevButtonClicked(GameObject go)
        {
            // The index wraps around: from index 0, Prev moves to the last key, index 10 of 11.
            _helperIndex--;
            if (_helperIndex < 0)
            {
                _helperIndex = _helpersList.Count - 1;
            }
            RefreshHelperInfo();
        }

        void NextButtonClicked(GameObject go)
        {
            _helperIndex++;
            // Past the last key, Next goes back to the first page.
            if (_helperIndex >= _helpersList.Count)
            {
                _helperIndex = 0;
            }
            RefreshHelperInfo();
        }

        private void RefreshHelperInfo()
        {
            IconSprite.spriteName = "help_image_" + _helpersList[_helperIndex];
            DescriptionLabel.text = Localization.Get("help_description_" + _helpersList[_helperIndex]);
            GameHelper.SetSpriteSizeByHeight(IconSprite, _startImageHeight );
        }

        private void CloseWindow(GameObject go)
        {
            if (_playerLock)
            {
                GameManager.Player.MoveController.Locked = false;
            }
            Destroy(gameObject);
        }
    }
}
