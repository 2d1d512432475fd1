// Stand-in for the engine's Animator, Animation and ParticleSystem: they record the last trigger set and the clip played; no event is raised.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void ResetTrigger(string name)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public void Rebind()
        {
            lastTrigger = null;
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
