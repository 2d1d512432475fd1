/*
 * Deals a grenade's area damage when Explosion is called. A coroutine finds colliders within
 * Radius and damages animals, hunters and the player with a linear falloff. It then spawns the
 * explosion effect and sound, hides the thrown body, and destroys both the effect and this object
 * 1.5 seconds later. The GameManager comes from the caller, from Start when initGameManagerOnStart
 * is set, or from a tag lookup at explosion time.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class GrenadeController : MonoBehaviour
    {
        public float Radius = 10.0F;
        public float Damage = 100.0F;
        public Rigidbody RigidBody;
        public Transform MovableTransform;

        public AudioSource AudioSource;
        public GameObject GrenadeExplosionPrefab;

        private GameManager _gameManager;

        public bool initGameManagerOnStart;

        void Start()
        {
            if (initGameManagerOnStart)
            {
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            }
        }

        /// <summary>
        /// A damage of -1 means the Damage field is used. The passed manager replaces any found in
        /// Start, even when it is null, and the coroutine then looks it up again.
        /// </summary>
        public void Explosion(float damage = -1, GameManager gameManager = null)
        {
            _gameManager = gameManager;
            StartCoroutine(ExplosionCor(damage));
        }


        IEnumerator ExplosionCor(float damage)
        {
            if(_gameManager == null)
            {
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            }

            if (damage == -1)
            {
                damage = Damage;
            }
            Vector3 location = MovableTransform.position;
            Collider[] objectsInRange = Physics.OverlapSphere(location, Radius);
            foreach (Collider col in objectsInRange)
            {
                var enemy = col.GetComponent<AnimalColliderLink>();

                if (enemy != null)
                {
                    // The effect falls linearly from 1 at the center to 0 at Radius. With Radius
                    // 10 and a target 4 units away it is 0.6, so 100 damage deals 60. The clamp
                    // covers colliders that overlap the sphere while their transform lies outside
                    // it.
                    float proximity = (location - enemy.transform.position).magnitude;
                    float effect = Mathf.Max(0f, 1 - (proximity / Radius));
                    if (enemy.IsHunter)
                    {
                        enemy.Hunter.Hit(damage * effect);
                    }
                    else
                    {
                        enemy.Animal.Hit(damage * effect);
                    }
                }

                var player = col.GetComponent<PlayerViewController>();
                if(player != null)
                {
                    float proximity = (location - col.transform.position).magnitude;
                    float effect = Mathf.Max(0f, 1 - (proximity / Radius));
                    // Player damage scales from a fixed 100, not from the damage argument.
                    player.MakeDamage(100 * effect);

                }
            }
            var explosion = Instantiate(GrenadeExplosionPrefab);
            explosion.transform.position = MovableTransform.position;
            explosion.transform.rotation = Quaternion.identity;
            _gameManager.SoundManager.PlaySound(AudioSource.clip.name, AudioSource, 1f);

            MovableTransform.gameObject.SetActive(false);

            // The effect and this object live 1.5 seconds before both are destroyed.
            yield return new WaitForSeconds(1.5f);
            Destroy(explosion);
            Destroy(gameObject);
        }

        
    }
}
