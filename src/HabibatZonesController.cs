/*
 * Instantiates each zone prefab in Zones after a 0.8 second delay, one per frame, spreading the
 * setup of the habitats over several frames.
 */
using Assets.Scripts.Controllers.World;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HabibatZonesController : MonoBehaviour
{
    public List<GameObject> Zones;

    private void Start()
    {
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        yield return new WaitForSeconds(0.8f);
        foreach (var zone in Zones)
        {
            Instantiate(zone);
            yield return new WaitForEndOfFrame();
        }
    }
}
