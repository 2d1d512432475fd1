/*
 * Drives the bow. Attack plays the draw animation and places a fresh arrow instance under
 * ArrowPlacer. Shoot then aims it through the screen center, applies damage to any animal or
 * hunter that is hit, launches the arrow and spends one arrow from the inventory. Attack must run
 * before Shoot, because Shoot uses the arrow that Attack created. Start caches the Player object,
 * its camera and its PlayerViewController.
 */
using Assets.Scripts.Controllers.World;
using UnityEngine;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Weapon;
using Assets.Scripts.Models;

public class BowController : MonoBehaviour
{
    public UnityEngine.Animation AttackAnimation;
    public GameObject ArrowPlacer;
    public GameObject ArrowPrefab;
    public ItemBase Item;

    private GameObject _arrow;
    private GameObject _player;
    private Camera _playerCamera;
    private PlayerViewController _playerController;

    void Start()
    {
        _player = GameObject.Find("Player");
        _playerCamera = _player.GetComponent<FpsControls>().CameraPivot.gameObject.GetComponent<Camera>();
        _playerController = _player.GetComponent<PlayerViewController>();
    }

    void Update()
    {

    }

    public void Attack() {
        AttackAnimation.Play();

        _arrow = Instantiate(ArrowPrefab);
        _arrow.transform.parent = ArrowPlacer.transform;
        _arrow.transform.localRotation = Quaternion.identity;
        // Assigning the parent can change the local scale, so the prefab's own scale is set back
        // here.
        _arrow.transform.localScale = ArrowPrefab.transform.localScale;
        _arrow.transform.localPosition = Vector3.zero;
    }

    public void Shoot() {
        Ray ray = _playerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f));
        RaycastHit hit;
        // The inverted mask makes the ray hit every layer except layer 4.
        int layerMask = 1 << 4;
        layerMask = ~layerMask;

        Vector3 direction; 
        if (Physics.Raycast(ray, out hit, 500, layerMask)) {
            // Damage is applied at raycast time, not when the arrow arrives; the arrow only flies
            // toward the hit point.
            direction = (hit.point - ArrowPlacer.transform.position).normalized;
                var animalLink = hit.collider.gameObject.GetComponent<AnimalColliderLink>();
                if (animalLink != null)
                {
                    if (animalLink.IsHunter)
                    {
                        animalLink.Hunter.Hit(Item.DamagePoints, hit.point);
                    }
                    else
                    {
                        animalLink.Animal.Hit(Item.DamagePoints, hit.point);
                    }
                }
        } else {
            // When nothing is hit within 500 units, the arrow flies along the camera ray.
            direction = ray.direction;
         }

        _arrow.GetComponent<ArrowController>().Shoot(direction);

        var item = _player.GetComponent<PlayerViewController>().Inventory.GetItemHolder(typeof(Arrow), 1);
        if (item != null) {

            _playerController.UseEquipmentItem(item);
            _playerController.QuickslotsPanel.Refresh();
        }

        _playerController.GameManager.SoundManager.PlaySound("arrow");
    }

    public void AttackIsPlayed() {
        _playerController.AttackPlayed = false;
    }
}
