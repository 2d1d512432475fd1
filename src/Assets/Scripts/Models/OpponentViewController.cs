/*
 * Drives the model of another player: it places the model from a received position and Euler
 * rotation, and plays the legacy Animation clip that matches a received animation code. Init maps
 * clip names to PlayerAnimationType values, and SetPlayerAnimation finds a clip by the enum's
 * integer value, calling Init itself if it has not run yet.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class OpponentViewController : MonoBehaviour
    {
        public Animation CharacterAnimation;
        private Dictionary<string, PlayerAnimationType> _animationLinks;
        /// <summary>
        /// Code of the animation now playing; it is 0 after Init, so a request for code 0 is
        /// ignored until another code has been played.
        /// </summary>
        private int _currentAnimation;

        public void Init()
        {
            _animationLinks = new Dictionary<string, PlayerAnimationType>();
            _animationLinks["idle"] = PlayerAnimationType.Idle;
            _animationLinks["walk1"] = PlayerAnimationType.Walk;
            _animationLinks["run"] = PlayerAnimationType.Run;
            _animationLinks["attack1"] = PlayerAnimationType.MeleeAttack;
            _animationLinks["jump"] = PlayerAnimationType.Jump;
            _animationLinks["attack2"] = PlayerAnimationType.BowAttack;

            _currentAnimation = 0;
        }

        public void SetPlayerInformation(float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
        {
            transform.position = new Vector3(posX, posY, posZ);
            transform.rotation = Quaternion.Euler(rotX, rotY, rotZ);
        }

        /// <summary>
        /// Returns at once when the code is already playing, so repeated updates do not restart the
        /// clip. A code with no linked clip is ignored and leaves the current code unchanged.
        /// </summary>
        public void SetPlayerAnimation(int animationType)
        {
            if (_currentAnimation == animationType)
            {
                return;
            }

            if (_animationLinks == null)
            {
                Init();
            }

            foreach (var v in _animationLinks)
            {
                if ((int)v.Value == animationType)
                {
                    CharacterAnimation.Play(v.Key);
                    _currentAnimation = animationType;
                    return;
                }
            }
        }

        public void SetPlayerAction(int actionType, int targetObjectId)
        {
        }
    }
}
