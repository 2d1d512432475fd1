/*
 * Runs a timed detonation as a coroutine. A ticking sound plays for eight seconds, then an
 * explosion effect and sound appear at this charge's position, and the door and charge meshes are
 * hidden shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class C4Controller : MonoBehaviour
    {
        public AudioSource AudioSource;
        public AudioClip TickClip;
        public AudioClip ExplosionClip;
        public GameObject ExplosionPrefab;
        public GameObject MeshObject;

        public IEnumerator Explose(GameObject doorObject, GameObject doorMeshObject, GameObject secondC4)
        {
            AudioSource.clip = TickClip;
            AudioSource.Play();

            yield return new WaitForSeconds(8);

            var explosion = Instantiate(ExplosionPrefab);
            explosion.transform.position = transform.position;
            explosion.transform.rotation = Quaternion.identity;

            AudioSource.clip = ExplosionClip;
            AudioSource.Play();

            yield return new WaitForSeconds(0.3f);

            // The meshes are hidden 0.3 seconds after the blast starts, and the door object itself
            // is destroyed one second later, together with the effect.
            doorMeshObject.SetActive(false);
            MeshObject.SetActive(false);

            // secondC4 is optional; pass null when only one charge is placed.
            if (secondC4 != null)
            {
                secondC4.SetActive(false);
            }

            yield return new WaitForSeconds(1);

            Destroy(explosion);
            Destroy(doorObject);
        }
    }
}
