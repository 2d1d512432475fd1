/*
 * Each time F5 is pressed, checked once per frame, the display toggles between a fixed 1280x720
 * window and fullscreen at the monitor's current resolution.
 */
using UnityEngine;

/// <summary>
/// Full screen option.
/// </summary>
[AddComponentMenu("Common/Full Screen Option")]
public class FullScreenOption : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F5))
        {
            // Check fullscreen
            if (Screen.fullScreen)
            {
                // Set Windowmode
                Screen.SetResolution(1280, 720, false);
            }
            else
            {
                // Set Fullscreen
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
        }
    }
}
