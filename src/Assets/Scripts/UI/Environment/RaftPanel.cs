using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.Environment
{
    /// <summary>
    /// The raft's panel, shown and hidden by the raft.
    /// </summary>
    public class RaftPanel : UIView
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
