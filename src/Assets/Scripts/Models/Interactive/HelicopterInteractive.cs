/*
 * Handles using a helicopter. The first use sets a stored DiaryHelicopter flag and plays a
 * diary-writing sound, and a use succeeds only while Locked is false.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    public class HelicopterInteractive : MonoBehaviour, IBaseInteractive
    {
        public bool Locked;

        public string IsNotUsingLocalization
        {
            get { return "no_fuel"; }
        }

        public bool Use()
        {
            // Checking the flag before setting it limits the diary sound to the first use.
            if ( PlayerPrefbsManager.IsTrue( "DiaryHelicopter" ) == false )
            {
                PlayerPrefbsManager.SetTrue( "DiaryHelicopter" );
                var gameManager = GameObject.FindWithTag( "GameManager" ).GetComponent<GameManager>();
                gameManager.SoundManager.PlaySound( "write_diary" ,null, 0.8f);
            }
            if ( !Locked )
            {
                StartAction();
                return true;
            }
            // A locked helicopter reports the use as failed, even though the diary step above has
            // already run.
            return false;
        }

        public bool IsUsing()
        {
            return true;
        }

        public void Hide()
        {
        }

        private void StartAction()
        {
        }
    }
}
