/*
 * Spawns zombie hunters and steers their targets from a single coroutine started in Start. Every 5
 * to 15 seconds, while inside the spawn window, it may spawn one hunter and then retarget every
 * hunter. Outside the window it sends living hunters home instead. Spawned hunters stay in
 * _hunters until their InHomeAction callback removes them, so dead hunters remain listed and each
 * one frees a slot for a replacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.Enemies
{
    public class ZombieHuntersController : MonoBehaviour
    {
        public Transform HomeTarget;

        public List<Transform> OtherTargets;

        public List<GameObject> HunterPrefabs;

        public List<Transform> StartPositions;

        public int MaxHunters;

        /// <summary>
        /// ByDayCycle limits spawning to a window of the world cycle time. ByAmountLivedDays caps
        /// and gates the hunter count by the day count stored in PlayerPrefs.
        /// </summary>
        public bool ByDayCycle;
        public bool ByAmountLivedDays;

        /// <summary>
        /// The bounds of the spawn window on WorldController's cycle time. Spawning happens when
        /// the time is above x or below y, so x = 18 and y = 6 allows times above 18 or below 6.
        /// </summary>
        public Vector2 SpawnTime;

        public int GoHomeSpeed = 5;

        private WorldController _worldController;
        private PlayerViewController _player;

        private List<ZombieHunter> _hunters;
        /// <summary>
        /// Number of dead hunters still in _hunters, as of the previous tick. It is added to the
        /// limit so that each corpse allows one more spawn.
        /// </summary>
        private int _amountDiedHunters;

        void Start()
        {
            _hunters = new List<ZombieHunter>();
            _worldController = GameObject.Find("WorldController").GetComponent<WorldController>();
            _player = GameObject.FindWithTag("Player").GetComponent<PlayerViewController>();
            _amountDiedHunters = 0;
            StartCoroutine(SpawnHunters());
        }

        private IEnumerator SpawnHunters()
        {
            while (true)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 15f));

                if (ByDayCycle == false ||
                    (_worldController != null && (_worldController._currentCycleTime > SpawnTime.x || _worldController._currentCycleTime < SpawnTime.y)))
                {
                    var amountLivedDays = PlayerPrefs.GetInt("AmountDaysOnIslands", 1);
                    // Example with MaxHunters 3: day 1 gives 1, day 8 gives 3, and day 5 gives 0.
                    // Only day 1 and days divisible by 4 keep a nonzero limit, and a missing key
                    // counts as day 1.
                    var maxHunters = ByAmountLivedDays ? Mathf.Min(amountLivedDays, MaxHunters) : MaxHunters;
                    if (ByAmountLivedDays)
                    {
                        if(amountLivedDays != 1)
                        {
                            if(amountLivedDays % 4 != 0)
                            {
                                maxHunters = 0;
                            }
                        }
                    }

                    // Example: with a limit of 2, one dead hunter and two entries in the list, 2 <
                    // 3, so a replacement spawns. Because the list already holds the limit, it
                    // first waits the extra 30 seconds.
                    if (_hunters.Count < maxHunters + _amountDiedHunters)
                    {
                        if (_hunters.Count >= maxHunters)
                        {
                            yield return new WaitForSeconds(30f);
                        }

                        var go = Instantiate(HunterPrefabs[UnityEngine.Random.Range(0, HunterPrefabs.Count)]);
                        var startTransaform = StartPositions[UnityEngine.Random.Range(0, StartPositions.Count)];
                        // The new hunter has no parent, so the start point's local position and
                        // rotation become its world pose.
                        go.transform.localPosition = startTransaform.localPosition;
                        go.transform.localRotation = startTransaform.localRotation;

                        _hunters.Add(go.GetComponent<ZombieHunter>());
                        // Reaching home removes the hunter from the list through ZombieInHome.
                        _hunters[_hunters.Count - 1].InHomeAction += ZombieInHome;
                    }

                    int amount = 0;
                    foreach (var hunter in _hunters)
                    {
                        if (hunter.CurrentState == AnimalState.Dead)
                        {
                            amount++;
                        }
                    }
                    // The dead count is recounted after any spawn, so it applies from the next
                    // tick.
                    _amountDiedHunters = amount;


                    // While the player is in the house, each hunter has an independent one-in-two
                    // chance per tick to switch to a random OtherTargets entry. Otherwise every
                    // hunter chases the player's ZombieTarget.
                    if (_player.InHouse)
                    {
                        foreach (var hunter in _hunters)
                        {
                            if(UnityEngine.Random.Range(0, 2) == 0)
                            {
                                hunter.target = OtherTargets[UnityEngine.Random.Range(0, OtherTargets.Count)];
                            }
                        }
                    }
                    else
                    {
                        foreach (var hunter in _hunters)
                        {
                            hunter.target = _player.ZombieTarget;
                        }
                    }
                }
                else
                {
                    foreach (var hunter in _hunters)
                    {
                        // Outside the window, living hunters not already heading home get
                        // HomeTarget and GoHomeSpeed once. Dead hunters are left untouched.
                        if (hunter.CurrentState != AnimalState.Dead && hunter.target != HomeTarget)
                        {
                            hunter.target = HomeTarget;
                            hunter.speed = GoHomeSpeed;
                        }
                    }
                }
            }
        }

        private void ZombieInHome(ZombieHunter zombie)
        {
            _hunters.Remove(zombie);
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
