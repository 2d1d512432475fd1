/*
 * Drives one row of the crafting list. It shows an item's icon, name, description and recipe, lets
 * the player pick a batch amount, and shows a countdown while that item is being crafted. Init has
 * to come first, since every other method reads the item and game manager it stores. Init also
 * subscribes to the craft start and end events and to the buttons, and the event handlers act only
 * when the event's item Name matches this slot. UpdateView colours each recipe line by comparing
 * inventory stock with the amount needed, and Update recomputes the progress fill every frame.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Сlothing.Backpacks;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    public class CraftSlotController : MonoBehaviour
    {
        public UISprite IconSprite;
        public UILabel NameLabel;
        public UILabel DescriptionLabel;
        public UIGrid RecipeItemsGrid;
        /// <summary>
        /// Filled in recipe order, so it needs at least as many labels as the largest recipe has
        /// ingredients, or the indexing in UpdateView throws.
        /// </summary>
        public System.Collections.Generic.List<UILabel> RecipeLabels;
        public UISprite CraftProgressSprite;
        public UILabel CraftProgressLabel;
        /// <summary>
        /// Used when stock covers the need, NegativeColor when it falls short; the effect colours
        /// follow the same rule.
        /// </summary>
        public Color PositiveColor;
        public Color NegativeColor;
        public Color PositiveEffectColor;
        public Color NegativeEffectColor;

        public UILabel AmountLabel;
        public GameObject PlusButton;
        public GameObject MinusButton;
        /// <summary>
        /// Optional; when null, the slot skips the backpack display checks.
        /// </summary>
        public UILabel MaxLabel;
        public GameObject SpeedUpButton;

        private ItemBase _item;
        private GameManager _gameManager;
        /// <summary>
        /// Batch size; it starts at 1, the minus button never takes it below 1, and the plus button
        /// has no upper limit.
        /// </summary>
        private int _amount;

        public void Init(ItemBase item, GameManager gameManager)
        {
            _gameManager = gameManager;
            _item = item;

            _amount = 1;
            AmountLabel.text = _amount.ToString();

            IconSprite.spriteName = _item.IconSprite;
            NameLabel.text = Localization.Get(_item.LocalizedName);
            DescriptionLabel.text = Localization.Get(_item.Description);

            UpdateView();

            CraftProgressSprite.enabled = false;
            CraftProgressLabel.enabled = false;

            UpdateMaxView();

            _gameManager.Player.MainHud.CraftController.StartCraftAction += StartCraftAction;
            _gameManager.Player.MainHud.CraftController.EndCraftAction += EndCraftAction;

            UIEventListener.Get(PlusButton).onClick += OnPlusButtonClick;
            UIEventListener.Get(MinusButton).onClick += OnMinusButtonClick;
            UIEventListener.Get(SpeedUpButton).onClick += OnSpeedUpClick;
        }

        /// <summary>
        /// When this slot is the medium backpack and the player already has that type, shows
        /// MaxLabel and hides the recipe grid.
        /// </summary>
        private void UpdateMaxView()
        {
            if (MaxLabel != null)
            {
                MaxLabel.enabled = ItemIsMaxBackpack();
                RecipeItemsGrid.gameObject.SetActive(!ItemIsMaxBackpack());
            }
        }

        /// <summary>
        /// UpdateView scales the required counts by the new amount: an ingredient needing 2 shows 6
        /// at amount 3.
        /// </summary>
        private void OnPlusButtonClick(GameObject go)
        {
            _amount++;
            AmountLabel.text = _amount.ToString();
            UpdateView();
        }

        private void OnMinusButtonClick(GameObject go)
        {
            if (_amount > 1)
            {
                _amount--;
                AmountLabel.text = _amount.ToString();
                UpdateView();
            }
        }

        private void OnSpeedUpClick(GameObject go)
        {
        }

        /// <summary>
        /// Hides the progress display for the matching item and re-applies the backpack check.
        /// </summary>
        private void EndCraftAction(ItemBase itemBase, int amount)
        {
            if (itemBase.Name == _item.Name)
            {
                CraftProgressSprite.enabled = false;
                CraftProgressLabel.enabled = false;

                if (MaxLabel != null)
                {
                    MaxLabel.enabled = ItemIsMaxBackpack();
                    RecipeItemsGrid.gameObject.SetActive(!ItemIsMaxBackpack());
                }
            }
        }

        private void StartCraftAction(ItemBase itemBase, int amount)
        {
            if (itemBase.Name == _item.Name)
            {
                CraftProgressSprite.enabled = true;
                CraftProgressLabel.enabled = true;
            }
        }

        /// <summary>
        /// Refuses to craft a medium backpack when the player's backpack type is already Medium;
        /// otherwise asks the craft controller for the chosen amount.
        /// </summary>
        public void Clicked()
        {            
            if (ItemIsMaxBackpack())
            {
                return;
            }

            _gameManager.Player.MainHud.CraftController.Craft(_item, _amount);
        }

        private bool ItemIsMaxBackpack()
        {
            return _item.Name == "MediumBackpack" && _gameManager.Player.BackpackType == BackpackType.Medium;
        }

        /// <summary>
        /// Only the slot whose item is the current craft updates. For example, CraftTime 10 with
        /// amount 2 gives 20000 ms in total; after 5000 ms the percent is 0.25, the fill is 0.75
        /// and the label shows 15 s.
        /// </summary>
        private void UpdateProgress()
        {
            if (!string.IsNullOrEmpty(_gameManager.Player.CurrentCraftItem))
                if (_gameManager.Player.CurrentCraftItem == _item.Name)
                {
                    System.TimeSpan elapsed = (System.DateTime.Now - _gameManager.Player.StartCraftTime);
                    double milliSeconds = elapsed.TotalMilliseconds;
                    float percent = (float) milliSeconds/(_item.CraftTime*_gameManager.Player.currentCraftItemAmount*1000);

                    // Clamped so the fill stays between 0 and 1 once the time is over, or if the
                    // clock reads earlier than the start time.
                    if (percent > 1f)
                    {
                        percent = 1f;
                    }
                    if (percent < 0f)
                    {
                        percent = 0f;
                    }

                    CraftProgressSprite.fillAmount = 1 - percent;
                    CraftProgressLabel.text = GetTime((int)(_item.CraftTime*_gameManager.Player.currentCraftItemAmount - elapsed.TotalSeconds)); 
                }
        }

        /// <summary>
        /// Shows only the units it needs: 3725 gives "01:02:05", 125 gives "02:05" and 45 gives
        /// "45".
        /// </summary>
        private string GetTime(int seconds)
        {
            if (seconds/3600 > 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", (seconds/3600), (seconds/60 % 60), (seconds % 60));
            }

            if (seconds/60 %60 > 0)
            {
                return string.Format("{0:00}:{1:00}", (seconds / 60 % 60), (seconds % 60));
            }

            return string.Format("{0:00}", (seconds % 60));
        }

        /// <summary>
        /// Each recipe pair is an ingredient and its count per unit. Stock is looked up by the
        /// ingredient's runtime type. For example, a count of 2 at amount 3 with 5 in stock shows
        /// "… 6 (5)" in NegativeColor.
        /// </summary>
        public void UpdateView()
        {
            if (_item.Recipe != null && _item.Recipe.Count > 0)
            {
                var index = 0;
                foreach (var pair in _item.Recipe)
                {
                    var amount = _gameManager.Player.Inventory.GetAmountResource(pair.Key.GetType());

                    RecipeLabels[index].text = Localization.Get(pair.Key.LocalizedName) + " " + pair.Value * _amount +
                                               " (" + amount + ")";
                    RecipeLabels[index].color = amount < pair.Value*_amount ? NegativeColor : PositiveColor;
                    RecipeLabels[index].effectColor = amount < pair.Value*_amount
                        ? NegativeEffectColor
                        : PositiveEffectColor;
                    index++;
                }

                // Blanks any labels left over after a shorter recipe.
                for (int i = index; i < RecipeLabels.Count; i++)
                {
                    RecipeLabels[i].text = string.Empty;
                }
            }
            else
            {
                foreach (var label in RecipeLabels)
                {
                    label.text = string.Empty;
                }
            }
            RecipeItemsGrid.Reposition();
            UpdateMaxView();
        }

        private void Update()
        {
            UpdateProgress();
        }
    }
}
