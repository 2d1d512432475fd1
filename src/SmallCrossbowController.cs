/*
 * Fires the player's small crossbow. Attack plays the attack animation and raycasts from the
 * centre of the screen. A hit on a linked Animal or Hunter takes the item's damage. The shot then
 * consumes one bolt from the inventory, plays a sound and starts a reload if bolts remain. Reload
 * keeps Reloading true for the length of a timed coroutine. Start must have run first to find the
 * object named Player and its camera, and Item must be set before Attack is called.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using System.Collections;
using UnityEngine;

public class SmallCrossbowController : MonoBehaviour
{

    #region Public Fields

    

    public Animation CrossbowAnimation;
    public GameObject Arrow;

    #endregion Public Fields

    #region Private Fields

    

    private GameObject _player;
    private Camera _playerCamera;
    private PlayerViewController _playerController;

    #endregion Private Fields

    #region Public Properties

    /// <summary>
    /// Supplies DamagePoints for each hit and must be assigned before Attack is called.
    /// </summary>
    public ItemBase Item { get; set; }

    public bool Reloading { get; private set; }

    #endregion Public Properties

    #region Unity lifecycle

    private void Start()
    {
        _player = GameObject.Find("Player");
        _playerCamera = _player.GetComponent<FpsControls>().CameraPivot.gameObject.GetComponent<Camera>();
        _playerController = _player.GetComponent<PlayerViewController>();
        Arrow.SetActive(false);
    }

    #endregion Unity lifecycle

    #region Public methods

    

    public void Attack()
    {
        CrossbowAnimation.Play("Attack");

        var ray = _playerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f));
        RaycastHit hitInfo;

        // Inverting the single bit lets the ray hit every layer except layer 4, within 500 units.
        int mask = 1 << 4;
        mask = ~mask;

        Vector3 dir;

        if (Physics.Raycast(ray, out hitInfo, 500, mask))
        {
            dir = (hitInfo.point - transform.position).normalized;

            // Only colliders carrying an AnimalColliderLink take damage; any other hit only plays
            // the shot.
            var animal = hitInfo.collider.gameObject.GetComponent<AnimalColliderLink>();
            if (animal != null)
            {
                if (animal.IsHunter)
                {
                    animal.Hunter.Hit(Item.DamagePoints,hitInfo.point);
                }
                else {

                    animal.Animal.Hit(Item.DamagePoints, hitInfo.point);
                }
            }
        }
        else
        {
            dir = ray.direction;
        }

        // Looks up a holder of one SmallBolt. If none is found, no bolt is used and the quickslots
        // are not refreshed, but the shot and its sound still happen.
        var item = _player.GetComponent<PlayerViewController>().Inventory.GetItemHolder(typeof(Assets.Scripts.Models.Items.Weapon.SmallBolt), 1);

        if (item != null)
        {
            _playerController.UseEquipmentItem(item);
            _playerController.QuickslotsPanel.Refresh();
        }

        _playerController.GameManager.SoundManager.PlaySound("arrow");


        // The count is taken after the bolt was used, so firing the last bolt starts no reload.
        var currentBolt = _playerController.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Weapon.SmallBolt));
        if (currentBolt > 0)
        {
            Reload();
        }
    }

    public void Reload()
    {
        Reloading = true;
        StartCoroutine(DelayReload());
    }

    /// <summary>
    /// A 0.3 s pause, then the reload animation and 0.6 s more, so Reloading stays true for about
    /// 0.9 s.
    /// </summary>
    private IEnumerator DelayReload()
    {
        yield return new WaitForSeconds(0.3f);

        CrossbowAnimation.Play("Reload");

        yield return new WaitForSeconds(0.6f);

        Reloading = false;
    }

    #endregion Public methods
}
