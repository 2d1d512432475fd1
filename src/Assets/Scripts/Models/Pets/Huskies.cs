/*
 * Pet built on AIPath that shows its state by firing Animator triggers. The constructor maps each
 * PetState to a trigger name, and Start sets Idle before the base Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Pets
{
    public class Huskies : AIPath
    {
        public Animator Animator;
        private Dictionary<PetState, string> _states;
        private PetState _currentState;

        public Huskies()
        {
            _states = new Dictionary<PetState, string>()
            {
                {PetState.Idle, "Idle"},
                {PetState.Creep, "Creep"},
                {PetState.Walk, "Walk"},
                {PetState.Run, "Run"},
                {PetState.Seat, "Seat"}
            };
        }

        protected override void Start()
        {
            SetState(PetState.Idle);

            //Call Start in base class (AIPath).
            base.Start();
        }

        /// <summary>
        /// A state missing from the map throws KeyNotFoundException, and Animator must be assigned
        /// before Start calls this.
        /// </summary>
        private void SetState(PetState state)
        {
            _currentState = state;
            Animator.SetTrigger(_states[_currentState]);
        }
    }
}
