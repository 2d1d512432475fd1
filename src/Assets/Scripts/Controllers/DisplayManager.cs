/*
 * Opens NGUI views under the interface camera or a given parent and keeps a list of every view it
 * opened. Each frame, Update checks whether any listed view should freeze the player and calls the
 * player's LockMovement only when that answer changes. CanShow and IsOpenedLockMovementViews let
 * callers query the same list. Init must run first, since it creates the list and finds the root
 * and camera.
 */
using System.Collections.Generic;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class DisplayManager : MonoBehaviour
    {
        private GameManager _gameManager;
        private bool _playerViewLocked;

        /// <summary>
        /// Entries are never removed here; a destroyed view compares equal to null in Unity, which
        /// is why each loop checks for null.
        /// </summary>
        private List<UIView> _openedViews;

        public UIRoot UIRoot { get; private set; }
        public UICamera InterfaceCamera { get; private set; }

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            // Takes the first registered NGUI UIRoot; the interface camera is looked up beneath
            // it.
            UIRoot = UIRoot.list[0];
            InterfaceCamera = UIRoot.gameObject.GetComponentInChildren<UICamera>();
            _openedViews = new List<UIView>();
            _playerViewLocked = false;
        }

        /// <summary>
        /// Both overloads parent the new view to the interface camera unless a placer is given; the
        /// string overload loads the prefab by name first.
        /// </summary>
        public UIView ShowView(GameObject viewPrefab, GameObject placer = null)
        {
            UIView obj = NGUITools.AddChild(placer == null ? InterfaceCamera.gameObject : placer, viewPrefab).GetComponent<UIView>();
            _openedViews.Add(obj);
            return obj;
        }

        public UIView ShowView(string viewPrefab, GameObject placer = null)
        {
            GameObject go = _gameManager.ResourcesManager.LoadPrefab(viewPrefab);
            UIView obj = NGUITools.AddChild(placer == null ? InterfaceCamera.gameObject : placer, go).GetComponent<UIView>();
            _openedViews.Add(obj);
            return obj;
        }

        private void Update()
        {
            bool needToLock = NeedToLockPlayerView();
            // The player is called only on a change, so LockMovement is not sent every frame.
            if (needToLock != _playerViewLocked)
            {
                _playerViewLocked = needToLock;
                LockPlayerView(needToLock);
            }
        }

        private bool NeedToLockPlayerView()
        {
            foreach (UIView view in _openedViews)
            {
                // A view that cannot be hidden locks movement whether or not it is showing; a
                // hideable one locks only while showing.
                if (view != null && view.LockMovement && (!view.Hideable || view.IsShowing))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanShow(UIView view)
        {
            foreach (UIView obj in _openedViews)
            {
                // Each Single flag marks a screen slot that holds one view. A view is refused when
                // a showing view already holds the same slot, e.g. two LeftSideSingle views, while
                // a left-only and a right-only view can coexist.
                if (obj != null && obj.IsShowing && ((obj.LeftSideSingle && view.LeftSideSingle)|| (obj.RightSideSingle && view.RightSideSingle)|| (obj.CenterSideSingle && view.CenterSideSingle)))
                {
                    return false;
                }
            }
            return true;
        }
        
        public bool IsOpenedLockMovementViews()
        {
            foreach (UIView obj in _openedViews)
            {
                // Unlike NeedToLockPlayerView, this counts only views that are showing, even those
                // that cannot be hidden.
                if (obj != null && obj.IsShowing && obj.LockMovement)
                {
                    return true;
                }
            }
            return false;
        }

        private void LockPlayerView(bool needLock)
        {
            _gameManager.Player.LockMovement(needLock);
        }
    }
}
