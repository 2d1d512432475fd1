/*
 * Runs a looping day clock from _currentCycleTime and derives the hour, the minute, the
 * temperature and the light level from it. Each frame advances the clock and may start a coroutine
 * that fades the scene ambient light. It can also count hours in PlayerPrefs to track days
 * survived for achievements. Other code can read or restore the clock through the cycle-time
 * getters and setter.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Models;
using UnityEngine;

public class WorldController : MonoBehaviour
{
    public int Hours { get; private set; }
    public int Minutes { get; private set; }
    private float _currentMinuteInc;
    private bool _hourTaken;

    /// <summary>
    /// The length of one full day in seconds of cycle time; the hour is the share of this that has
    /// passed times 24.
    /// </summary>
    public float _fullCycleTime = 50.0f;
    public float _currentCycleTime = 25.0f;

    private float _startAmbientIntensity;
    public bool SendDayCycleToLeaderboard;
    public bool ChangeAmbientIntensity;

    /// <summary>
    /// One temperature per hour, indexed by Hours from 0 to 23.
    /// </summary>
    private List<int> _dailyTemperatures = new List<int>()
    {
        8,
        7,
        6,
        6,
        5,
        5,
        6,
        10,
        13,
        17,
        20,
        23,
        26,
        28,
        27,
        26,
        26,
        25,
        24,
        22,
        19,
        16,
        14,
        10
    };

    /// <summary>
    /// One light level per hour; GetCurrentLightIntencity blends each entry with the next one.
    /// </summary>
    private List<float> _dailyLightIntensity = new List<float>()
    {
        0f,
        0f,
        0f,
        0f,
        0.3f,
        0.5f,
        0.6f,
        1.2f,
        1.4f,
        1.6f,
        1.6f,
        1.6f,
        1.6f,
        1.6f,
        1.6f,
        1.6f,
        1.5f,
        1.4f,
        1.3f,
        0.8f,
        0.6f,
        0.4f,
        0.3f,
        0.2f
    };

    private float _nightLight = 0.3f;

    private void Start()
    {
        _startAmbientIntensity = RenderSettings.ambientIntensity;
        // The delay lets a cycle time set through SetCurrentCycleTime right after loading be the
        // one that is checked.
        StartCoroutine(CheckStartLight());
    }

    private void Update()
    {
        IncTime();
    }

    public float GetCurrentTemp()
    {
        return _dailyTemperatures[Hours];
    }

    public float GetCurrentLightIntencity()
    {
        // Blends toward the next hour by minutes, wrapping 23 to 0. For example, 7:30 gives
        // Lerp(1.2, 1.4, 0.5) = 1.3.
        return Mathf.Lerp(_dailyLightIntensity[Hours], _dailyLightIntensity[Hours < 23 ? Hours + 1 : 0], (float) Minutes / 60f);
    }

    public float GetDayNightCycleSmoothPercent()
    {
        return _currentCycleTime / _fullCycleTime;
    }

    private void IncTime()
    {
        // The clock runs at double speed when the cycle time is above 1800 or below 800, and at
        // normal speed between them.
        if (_currentCycleTime > 30 * 60 || _currentCycleTime < 800)
        {
            _currentCycleTime += Time.deltaTime * 2;
        }
        else
        {
            _currentCycleTime += Time.deltaTime;
        }

        if (_currentCycleTime > _fullCycleTime)
        {
            // Subtracting instead of resetting to zero keeps the overshoot, so the next day does
            // not lose time.
            _currentCycleTime -= _fullCycleTime;
        }
        
        SetAmbientintensity();

        var percent = _currentCycleTime / _fullCycleTime;

        // For example, with a full cycle of 2400 and a cycle time of 1250, percent is 0.5208, the
        // hour is 12 and the minutes are floor(750) - 720 = 30.
        var hour = Mathf.FloorToInt(percent * 24);
        if (Hours != hour)
        {
            Hours = hour;

            // The first update takes the loaded hour; only later changes count.
            if(SendDayCycleToLeaderboard && _hourTaken)
            {
                var lastHour = PlayerPrefs.GetInt("CurrentHouse", 0);
                lastHour = lastHour + 1;
                PlayerPrefs.SetInt("CurrentHouse", lastHour);

                // Twenty-four counted hour changes make one day, so the counter goes back to zero
                // and the day total is raised and reported.
                if (lastHour == 24)
                {
                    PlayerPrefs.SetInt("CurrentHouse", 0);
                
                    PlayerPrefs.SetInt("AmountDaysOnIslands", PlayerPrefs.GetInt("AmountDaysOnIslands", 0) + 1);
                    Achievements.ChangeAmountDays(PlayerPrefs.GetInt("AmountDaysOnIslands"));
                }
            }
        }
        _hourTaken = true;

        Minutes = Mathf.FloorToInt(percent * 24 * 60) - Hours * 60;
    }

    private IEnumerator CheckStartLight()
    {
        yield return new WaitForSeconds(1f);
        if (ChangeAmbientIntensity)
        {
            // Starting inside the night range, above 2000 or below 600, skips the fade and applies
            // night light at once.
            if (_currentCycleTime > 2000 || _currentCycleTime < 10 * 60)
            {
                RenderSettings.ambientIntensity = _nightLight;
            }
        }
    }

    private void SetAmbientintensity()
    {
        if (!ChangeAmbientIntensity)
            return;

        // The integer part of the cycle time matches for many frames, so the flags stop the same
        // fade from being started again while one runs.
        if ((int)_currentCycleTime == 2000 && !startSetNight)
        {
            StartCoroutine(SetNight());
        }

        if ((int)_currentCycleTime == 10 * 60 && !startSetDay)
        {
            StartCoroutine(SetDay());
        }
    }
    bool startSetNight;
    bool startSetDay;
    /// <summary>
    /// Lowers the light by 0.001 every _nightLight seconds and clamps it at _nightLight. Going from
    /// 1.0 down takes about 700 steps of 0.3 s, roughly 3.5 minutes.
    /// </summary>
    IEnumerator SetNight()
    {
        startSetNight = true;
        var intensity = RenderSettings.ambientIntensity;
        while (intensity >= _nightLight)
        {
            intensity -= 0.001f;
            RenderSettings.ambientIntensity = intensity > _nightLight ? intensity : _nightLight;
            yield return new WaitForSeconds(_nightLight);
        }
        startSetNight = false;
    }
    IEnumerator SetDay()
    {
        startSetDay = true;
        // The fade always starts from night light and rises to the intensity captured in Start,
        // whatever the current level is.
        var intensity = _nightLight;
        while (intensity <= _startAmbientIntensity)
        {
            intensity += 0.001f;
            RenderSettings.ambientIntensity = intensity < _startAmbientIntensity ? intensity : _startAmbientIntensity;
            yield return new WaitForSeconds(_nightLight);
        }
        startSetDay = false;
    }

    public float GetCurrentCycleTime()
    {
        return _currentCycleTime;
    }

    public void SetCurrentCycleTime(float time)
    {
        _currentCycleTime = time;
    }

    public float GetFullCycleTime()
    {
        return _fullCycleTime;
    }
}
