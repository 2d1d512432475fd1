/*
 * Spawns at most one stranger when the saved AnotherPlayerIslands setting is 1 and a random roll
 * succeeds. Start looks up the GameManager object and the Player-tagged object. The coroutine then
 * waits 5 seconds, instantiates OtherPlayerPrefab, initialises it with the home target, and copies
 * the local position and rotation of a random start point.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;
using Random = UnityEngine.Random;

public class OtherPlayersController : MonoBehaviour
{

    public GameObject OtherPlayerPrefab;
    public List<Transform> StartPositions;
    public Transform HomeTarget;
    public int ProbabilityStranger;
    private GameManager _gameManager;
    private PlayerViewController _player;

    private void Start()
    {
        var globalProbability = PlayerPrefs.GetInt("AnotherPlayerIslands", 0);

        // Random.Range(0,100) gives 0–99, so a ProbabilityStranger of N succeeds N times in 100; a
        // value of 100 or more always spawns.
        if (globalProbability == 1 && Random.Range(0, 100) < ProbabilityStranger)
        {
            _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            _player = GameObject.FindWithTag("Player").GetComponent<PlayerViewController>();

            StartCoroutine(SpawnPlayers());
        }
    }

    private System.Collections.IEnumerator SpawnPlayers()
    {
        yield return new WaitForSeconds(5);

        var spawnedPlayerComponent = Instantiate(OtherPlayerPrefab).GetComponent<OtherPlayer>();
        spawnedPlayerComponent.Init(_gameManager, _player, HomeTarget);
        // StartPositions needs at least one entry; with a Count of 3, the index is 0, 1 or 2.
        var startTransform = StartPositions[Random.Range(0, StartPositions.Count)];
        spawnedPlayerComponent.transform.localPosition = startTransform.localPosition;
        spawnedPlayerComponent.transform.localRotation = startTransform.localRotation;
    }
}
