using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.Mechanics
{
    /// <summary>
    /// Keyboard mode: W, A, S, D (or the arrows) move the player in place of the touch stick.
    /// </summary>
    public class KeyboardInputController : MonoBehaviour
    {
        public void ProcessInput(PlayerViewController player)
        {
            var controls = player.MoveController;
            if (controls.RunMode)
            {
                return;
            }
            float x = Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow);
            float y = Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
            controls.LeftFingerInput = new Vector2(x, y);
        }

        private static float Axis(KeyCode key, KeyCode alternative)
        {
            return Input.GetKey(key) || Input.GetKey(alternative) ? 1f : 0f;
        }
    }
}
