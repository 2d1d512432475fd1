using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.Environment
{
    /// <summary>
    /// The slot machine's panel, shown and hidden by the machine.
    /// </summary>
    public class SlotMachinePanel : UIView
    {
        public GameObject CloseButton;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            Hideable = true;
            UIEventListener.Get(CloseButton).onClick += go => Hide();
        }
    }
}
