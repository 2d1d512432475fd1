/*
 * Handles a hinged door. Use swings it open or shut by turning the object about its local up axis,
 * or shows the lock panel view when Locked is set. PlaceC4 puts a charge at the door's pose and
 * starts the explosion on that charge, handing over the door object and its mesh.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A door that swings open and shut on Use; a locked one shows its combination lock instead.
    /// C4 placed on it blows it away.
    /// </summary>
    public class RotatedDoor : MonoBehaviour, IBaseInteractive
    {
        public float OpenAngle = 90f;
        public GameObject DoorMesh;
        public GameObject C4Prefab;
        public bool Locked;
        public GameObject LockPanelPrefab;

        public bool C4Placed { get; private set; }

        private bool _opened;

        public string IsNotUsingLocalization
        {
            get { return null; }
        }

        public bool Use()
        {
            // A locked door never turns, and Use still reports success.
            if (Locked)
            {
                var gameManager = FindObjectOfType<GameManager>();
                gameManager.DisplayManager.ShowView(LockPanelPrefab).Init(gameManager);
                return true;
            }
            // Open and shut alternate with +OpenAngle and then -OpenAngle, so with 90 the door
            // turns 0, 90, 0 degrees from where it started.
            _opened = !_opened;
            transform.Rotate(new Vector3(0f, _opened ? OpenAngle : -OpenAngle, 0f));
            return true;
        }

        public bool IsUsing()
        {
            return _opened;
        }

        public void Hide()
        {
        }

        public void PlaceC4()
        {
            C4Placed = true;
            var charge = Instantiate(C4Prefab, transform.position, transform.rotation);
            var c4 = charge.GetComponent<C4Controller>();
            // The coroutine runs on the charge's component, so it belongs to the charge object,
            // not to the door.
            c4.StartCoroutine(c4.Explose(gameObject, DoorMesh, null));
        }
    }
}
