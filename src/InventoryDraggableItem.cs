using Assets.Scripts.UI;
using UnityEngine;

/// <summary>
/// Объект, который используется при перетаскивании предмета
/// </summary>
public class InventoryDraggableItem : MonoBehaviour
{
    /// <summary>
    /// Спрайт предмета
    /// </summary>
    public UISprite IconSprite;

    /// <summary>
    /// Название предмета
    /// </summary>
    public UILabel ItemNameLabel;

    /// <summary>
    /// Количество предмета
    /// </summary>
    public UILabel ItemAmountLabel;

    /// <summary>
    /// Инициализировать перетаскиваемый предмет
    /// </summary>
    /// <param name="itemHolder"></param>
    public void Init(ItemHolder itemHolder)
    {
        // The caller passes a holder with a non-null Item, since a drag object is only made for a
        // filled slot.
        ItemNameLabel.text = Localization.Get(itemHolder.Item.LocalizedName);
        ItemAmountLabel.text = itemHolder.Amount.ToString();
        IconSprite.spriteName = itemHolder.Item.IconSprite;
        // Resizes the icon to the new sprite while keeping the height the prefab gave it.
        GameHelper.SetSpriteSizeByHeight(IconSprite, IconSprite.height);
    }
}
