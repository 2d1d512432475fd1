using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// The diary inside the inventory panel; its help topics are kept by the DiaryHelpObject it
    /// holds.
    /// </summary>
    public class DiaryPanel : MonoBehaviour
    {
        public bool IsShowing { get; private set; }

        public void Show(GameManager gameManager)
        {
            gameObject.SetActive(true);
            IsShowing = true;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            IsShowing = false;
        }
    }
}
