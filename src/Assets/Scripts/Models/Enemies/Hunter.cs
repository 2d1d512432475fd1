/*
 * Base for enemies that follow an AIPath, carrying a localized display name. On a hit over 5
 * damage with BloodSplatPrefab set, it spawns a splat at the hit point, or at the hunter when none
 * is given, and destroys it 0.5 seconds later.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Models.Enemies
{
    public class Hunter : AIPath
    {

        public string VisibleNameLocalization
        {
            get; protected set;
        }
        public GameObject BloodSplatPrefab;

        public virtual void Hit(float damage, Vector3? hitPosition = null)
        {
            if (BloodSplatPrefab != null)
            {
                if (damage > 5f)
                {
                    StartCoroutine(BloodSplat(hitPosition));
                }
            }
        }

        private IEnumerator BloodSplat(Vector3? hitPosition)
        {
            var splat = Instantiate(BloodSplatPrefab);
            splat.transform.position = hitPosition.HasValue ? hitPosition.Value : transform.position;
            yield return new WaitForSeconds(0.5f);
            Destroy(splat);
        }
    }
}
