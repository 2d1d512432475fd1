/*
 * Plays a hit effect chosen by name: "blood" or "sawdust" plays the matching particle system. Any
 * other string does nothing.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    public class WeaponInteractionPoint : MonoBehaviour
    {
        public ParticleSystem BloodFxParticleGen;
        public ParticleSystem SawdustFxParticleGen;

        public void Emit(string emitType)
        {
            if(emitType == "blood")
            {
                // The particle object may start inactive, and it is switched on before Play.
                if(!BloodFxParticleGen.gameObject.activeSelf)
                {
                    BloodFxParticleGen.gameObject.SetActive(true);
                }
                BloodFxParticleGen.Play();
                return;
            }
            else if(emitType == "sawdust")
            {
                if(!SawdustFxParticleGen.gameObject.activeSelf)
                {
                    SawdustFxParticleGen.gameObject.SetActive(true);
                }
                SawdustFxParticleGen.Play();
                return;
            }

        }
    }
}
