/*
 * Gives a raft object its behaviour: on start it snaps onto water found below it, or else lets
 * gravity drop it, and it builds its raft panel one frame later. Start runs the Init coroutine and
 * SetPosition side by side, and the panel reference stays null until Init gets past its
 * end-of-frame wait. Use only shows that panel. While the raft sits on water, Update pins it every
 * frame to the height chosen in SetPosition.
 */
using System.Collections;
using Assets.Scripts.Controllers;
using Assets.Scripts.UI.Environment;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// Класс логики плота
    /// </summary>
    public class RaftInteractive : MonoBehaviour, IBaseInteractive
    {
        public GameObject RaftPanel;
        /// <summary>
        /// Класс игрового менеджера
        /// </summary>
        private GameManager _gameManager;
        private Assets.Scripts.UI.Environment.RaftPanel _raftPanel;

        private Transform _oldParentTransform;

        /// <summary>
        /// Spot worked out by SetPosition, with the height adjusted; it is only used while _onWater
        /// is true.
        /// </summary>
        private Vector3 StartPosition;

        private bool _onWater;

        /// <summary>
        /// A fixed localisation key; IsUsing always returns true.
        /// </summary>
        public string IsNotUsingLocalization
        {
            get { return "need_map"; }
        }


        void Start()
        {
            StartCoroutine(Init());
            SetPosition();
        }

        IEnumerator Init()
        {
            _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

            yield return new WaitForEndOfFrame();
            _raftPanel = _gameManager.DisplayManager.ShowView(RaftPanel) as Assets.Scripts.UI.Environment.RaftPanel;
            _raftPanel.Init(_gameManager);
            _raftPanel.Hide();
        }

        public bool IsUsing()
        {
            return true;
        }

        public void Hide()
        {
        }

        public bool Use()
        {
            _raftPanel.Show();
            return true;
        }

        public void SetPosition()
        {
            RaycastHit hit;
            // Casts up to 10 units straight down; the result is ignored, and with no hit the
            // collider in hit stays null, so the else branch runs.
            Physics.Raycast(transform.position, -Vector3.up, out hit, 10f);
            if (hit.collider != null && hit.collider.gameObject.tag == "Water")
            {
                _onWater = true;
                // The height comes from the water object's own transform rather than the hit
                // point: water at y = 2 puts the raft at y = 2.4.
                StartPosition = new Vector3(transform.position.x,hit.collider.transform.position.y + 0.4f,transform.position.z);
                transform.position = StartPosition;
            }
            else
            {
                // Nothing below is water, so physics is left to drop the raft.
                GetComponent<Rigidbody>().useGravity = true;
            }
        }
        void Update()
        {
            // Any drift while on water is undone on the next frame.
            if (_onWater && transform.position!=StartPosition)
            {
                transform.position = StartPosition;
            }
        }
    }
}
