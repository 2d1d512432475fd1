/*
 * Base for UI panels that a GameManager initializes. Init marks a view as showing and
 * movement-locking, and subclasses then decide whether it is hideable. Show reactivates a hidden,
 * hideable view, but first asks the display manager's CanShow when any single-side flag is set.
 * Hide runs the close callback, then either deactivates Root or destroys the whole object for
 * views that are not hideable. Init must run before Show, since Show reads GameManager.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class UIView : MonoBehaviour
    {
        public GameObject Root;
        public bool LockMovement { get; protected set; }
        public bool Hideable { get; protected set; }
        public bool IsShowing { get; protected set; }
        public bool LeftSideSingle { get; protected set; }
        public bool RightSideSingle { get; protected set; }
        public bool CenterSideSingle { get; protected set; }

        protected GameManager GameManager;
        public Action OnCloseAction;

        public virtual void Init(GameManager gameManager)
        {
            GameManager = gameManager;
            LockMovement = true;
            IsShowing = true;
            CenterSideSingle = false;
            LeftSideSingle = false;
            RightSideSingle = false;
        }

        public virtual bool Show()
        {
            // A view that is not hideable or is already showing returns true without any change.
            if (Hideable && !IsShowing)
            {
                if (CenterSideSingle || LeftSideSingle || RightSideSingle)
                {
                    if (!GameManager.DisplayManager.CanShow(this))
                    {
                        return false;
                    }
                }

                Root.SetActive(true);
                IsShowing = true;
            }
            return true;
        }

        public virtual void Hide()
        {
            // OnCloseAction fires on every Hide call, even when the view is already hidden.
            if (OnCloseAction != null)
            {
                OnCloseAction();
            }

            if (Hideable)
            {
                if (IsShowing)
                {
                    Root.SetActive(false);
                    IsShowing = false;
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Update()
        {
        }
    }
}
