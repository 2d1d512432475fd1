/*
 * An explosive tripwire that goes off only once, through three entry points that share one
 * sequence. A Zombie-tagged collider entering the trigger, Explose, and ExploseHunter each set
 * _isExplosed before their sequence yields, so any later trigger or call is ignored. The sequence
 * plays an arming sound and, 0.2 s later, spawns the explosion prefab at ExplosePosition and plays
 * the blast sound. Damage lands 0.5 s after that. After one more second, the effect and the
 * tripwire are destroyed.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models.Enemies;
using System.Collections;
using UnityEngine;

public class TripwireController : MonoBehaviour
{

    #region Public Fields

    /// <summary>
    /// PlayerDamage is used only by Explose; OtherDamage goes to the zombie or hunter.
    /// </summary>
    public float PlayerDamage;
    public float OtherDamage;

    public GameObject GrenadeExplosionPrefab;
    public Transform ExplosePosition;
    public AudioSource Audio;

    #endregion Public Fields

    #region Private Fields

    private bool _isExplosed;

    #endregion Private Fields

    #region Unity lifecycle

    private void OnTriggerEnter(Collider other)
    {
        if (this._isExplosed)
        {
            return;
        }
        // Only objects tagged Zombie set it off here, and only when their link points to an
        // Animal.
        if (other.gameObject.tag == "Zombie")
        {
            var link = other.gameObject.GetComponent<AnimalColliderLink>();
            if (link == null || link.Animal == null)
            {
                return;
            }

            // The GameManager is looked up by tag when the trigger fires, not cached.
            var gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

            StartCoroutine(this.ExploseAnimal(gameManager, link.Animal));
        }
    }

    #endregion Unity lifecycle

    #region Public methods

    /// <summary>
    /// StartCoroutine runs this synchronously up to the first yield, so _isExplosed is already set
    /// when OnTriggerEnter returns, and a second zombie entering the trigger is turned away there.
    /// </summary>
    private IEnumerator ExploseAnimal(GameManager gameManager, Animal animal)
    {
        if (this._isExplosed)
        {
            yield break;
        }

        this._isExplosed = true;

        gameManager.SoundManager.PlaySound("start_grenade", this.Audio);

        yield return new WaitForSeconds(0.2f);

        var explosion = Instantiate<GameObject>(this.GrenadeExplosionPrefab);
        explosion.transform.position = this.ExplosePosition.position;
        explosion.transform.rotation = Quaternion.identity;

        gameManager.SoundManager.PlaySound("grenade_explosion", this.Audio);

        yield return new WaitForSeconds(0.5f);
        // Damage arrives 0.7 s after the trigger, to the animal captured when it entered.
        animal.Hit(this.OtherDamage);

        yield return new WaitForSeconds(1f);

        Destroy(explosion);
        // Destroying the tripwire object also ends any coroutine it is still running.
        Destroy(gameObject);
    }


    public void Explose(GameManager gameManager)
    {
        if (this._isExplosed)
        {
            return;
        }

        this._isExplosed = true;
        StartCoroutine(this.ExploseCor(gameManager));
    }

    private IEnumerator ExploseCor(GameManager gameManager)
    {
        gameManager.SoundManager.PlaySound("start_grenade", this.Audio);

        yield return new WaitForSeconds(0.2f);

        var explosion = Instantiate<GameObject>(this.GrenadeExplosionPrefab);
        explosion.transform.position = this.ExplosePosition.position;
        explosion.transform.rotation = Quaternion.identity;

        gameManager.SoundManager.PlaySound("grenade_explosion", this.Audio);

        yield return new WaitForSeconds(0.5f);
        // Damage goes to gameManager.Player directly; nothing here measures the distance to the
        // blast.
        gameManager.Player.MakeDamage(this.PlayerDamage);

        yield return new WaitForSeconds(1f);

        Destroy(explosion);
        Destroy(gameObject);
    }

    public void ExploseHunter(GameManager gameManager, Hunter hunter)
    {
        if (this._isExplosed)
        {
            return;
        }

        this._isExplosed = true;
        StartCoroutine(this.ExploseHunterCor(gameManager, hunter));
    }

    private IEnumerator ExploseHunterCor(GameManager gameManager, Hunter hunter)
    {
        gameManager.SoundManager.PlaySound("start_grenade", this.Audio);

        yield return new WaitForSeconds(0.2f);

        var explosion = Instantiate<GameObject>(this.GrenadeExplosionPrefab);
        explosion.transform.position = this.ExplosePosition.position;
        explosion.transform.rotation = Quaternion.identity;

        gameManager.SoundManager.PlaySound("grenade_explosion", this.Audio);

        yield return new WaitForSeconds(0.5f);
        // The hunter passed in takes OtherDamage, the same amount a zombie would.
        hunter.Hit(OtherDamage);

        yield return new WaitForSeconds(1f);

        Destroy(explosion);
        Destroy(gameObject);
    }
    #endregion Public methods
}
