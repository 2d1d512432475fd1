/*
 * Fills a box-shaped zone with animal prefabs shortly after the scene starts. Each species has
 * three fields: an Amount, which is the number of spawn rolls; an AppearChance, which is the
 * percent chance that a roll succeeds; and a prefab. Init hides the zone's own mesh and finds the
 * player, then spawns one species per frame in a fixed order that differs from the field order.
 * Each spawned animal gets references to this habitat and to the player. It is placed at a random
 * point inside the zone's scaled bounds, resting on the active terrain.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalHabitatController : MonoBehaviour
{
    #region Public Fields

    /// <summary>
    /// With BearAmount 10 and BearAppearChance 30, ten rolls are made and each succeeds on 30 of
    /// the 100 possible values, so about three bears appear.
    /// </summary>
    public int BearAmount;
    public int BearAppearChance;
    public GameObject BearPrefab;

    public int DeerAmount;
    public int DeerAppearChance;
    public GameObject DeerPrefab;

    public int BoarAmount;
    public int BoarAppearChance;
    public GameObject BoarPrefab;

    public int WolfAmount;
    public int WolfAppearChance;
    public GameObject WolfPrefab;

    public int RabbitAmount;
    public int RabbitAppearChance;
    public GameObject RabbitPrefab;

    public int ChickenAmount;
    public int ChilenAppearChance;
    public GameObject ChikenPrefab;

    public int FoxAmount;
    public int FoxAppearChance;
    public GameObject FoxPrefab;

    public int CrocodileAmount;
    public int CrocodileAppearChance;
    public GameObject CrocodilePrefab;

    public int CrabAmount;
    public int CrabAppearChance;
    public GameObject CrabPrefab;

    public int Zombie1Amount;
    public int Zombie1AppearChance;
    public GameObject Zombie1Prefab;


    public int Zombie2Amount;
    public int Zombie2AppearChance;
    public GameObject Zombie2Prefab;

    #endregion Public Fields

    /// <summary>
    /// Found in Init before the first SpawnAnimals call and handed to every animal that is spawned.
    /// </summary>
    private PlayerViewController _player;

    #region Unity lifecycle

    private void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Each step waits for the end of a frame, so the work of hiding the mesh, finding the player
    /// and spawning each species is spread over separate frames.
    /// </summary>
    private IEnumerator Init()
    {
        yield return new WaitForEndOfFrame();
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        yield return new WaitForEndOfFrame();
        // Requires an object tagged Player that carries a PlayerViewController.
        _player = GameObject.FindWithTag("Player").GetComponent<PlayerViewController>();


        yield return new WaitForEndOfFrame();
        SpawnAnimals(BearAmount, BearAppearChance, BearPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(DeerAmount, DeerAppearChance, DeerPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(BoarAmount, BoarAppearChance, BoarPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(RabbitAmount, RabbitAppearChance, RabbitPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(ChickenAmount, ChilenAppearChance, ChikenPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(CrabAmount, CrabAppearChance, CrabPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(Zombie1Amount, Zombie1AppearChance, Zombie1Prefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(WolfAmount, WolfAppearChance, WolfPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(Zombie2Amount, Zombie2AppearChance, Zombie2Prefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(FoxAmount, FoxAppearChance, FoxPrefab);

        yield return new WaitForEndOfFrame();
        SpawnAnimals(CrocodileAmount, CrocodileAppearChance, CrocodilePrefab);
    }


    #endregion Unity lifecycle

    #region Private methods

    /// <summary>
    /// Makes amount independent rolls. A null prefab skips the species, and an amount of 0 or less
    /// spawns nothing. The integer Random.Range(0, 100) returns 0 to 99, so a chance of 0 never
    /// spawns, 100 or more always spawns, and 25 succeeds on 25 values.
    /// </summary>
    private void SpawnAnimals(int amount, int chance, GameObject prefab)
    {
        if (prefab == null)
        {
            return;
        }

        for (int i = 0; i < amount; i++)
        {
            if (Random.Range(0, 100) < chance)
            {
                var animal = Instantiate(prefab);
                // Strips the "(Clone)" suffix that Instantiate appends, so spawned objects keep
                // the prefab's name.
                animal.name = animal.name.Replace("(Clone)", string.Empty);
                // The prefab must carry an Animal component, or these assignments fail.
                animal.GetComponent<Animal>().Habitat = this;
                animal.GetComponent<Animal>().Player = _player;
                animal.transform.position = GetPointInside();
            }
        }
    }

    /// <summary>
    /// Offsets x and z by a random amount within half the zone's localScale around its
    /// localPosition; a scale x of 40 gives an x offset between -20 and 20. The y value then comes
    /// from the active terrain's sampled height.
    /// </summary>
    private Vector3 GetPointInside()
    {
        var pos = transform.localPosition + new Vector3(Random.Range(transform.localScale.x / 2, -transform.localScale.x / 2)
            , 0, Random.Range(transform.localScale.z / 2, -transform.localScale.z / 2));

        pos.y = Terrain.activeTerrain.SampleHeight(pos);
        pos.y -= 0.1f;
        return pos;
    }

    #endregion Private methods
}
