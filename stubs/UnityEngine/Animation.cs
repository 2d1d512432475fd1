// Stand-in for the engine's Animator, Animation and ParticleSystem: they record the parameters, triggers and states that were set or played; no event is raised.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] public string lastTrigger;
        [NonSerialized] public string lastState;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            lastTrigger = name;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object v) && (bool)v;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void Play(string stateName)
        {
            lastState = stateName;
        }

        public void Rebind()
        {
            parameters.Clear();
            lastTrigger = null;
            lastState = null;
        }
    }

    public class Animation : Behaviour
    {
        public string defaultClip = "";
        [NonSerialized] public string lastPlayed;
        [NonSerialized] private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public bool Play()
        {
            return Play(defaultClip);
        }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            _playing = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return _playing && lastPlayed == name;
        }

        public void Stop()
        {
            _playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public void Play()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
