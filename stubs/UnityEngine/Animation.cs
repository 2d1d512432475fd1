// Stand-in for the engine's Animator, Animation and ParticleSystem: they record the last trigger set and the clip played, and raise
// the events of the clip or state that plays.
using System;

namespace UnityEngine
{
    // An event of a clip (or of an Animator's state, named as the trigger that starts it): once the clip has played for 'time'
    // seconds, 'functionName' is called on the scripts of the animated object.
    [Serializable]
    public class AnimationEvent
    {
        public string clip;
        public float time;
        public string functionName;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] public string lastTrigger;
        public AnimationEvent[] events;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            EngineLoop.PlayEvents(this, name, events);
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
        public AnimationEvent[] events;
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
            EngineLoop.PlayEvents(this, animation, events);
            return true;
        }

        public void Stop()
        {
            _playing = false;
            EngineLoop.CancelInvoke(this, null);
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
