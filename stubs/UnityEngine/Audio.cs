// Stand-in for the engine's audio: clips are named placeholders and a source records what it was told to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [NonSerialized] private bool _playing;

        // Host side: every clip this source was told to play, in order; and every clip any source was told to play.
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
        public static readonly List<AudioClip> allPlayed = new List<AudioClip>();

        public bool isPlaying
        {
            get { return _playing; }
        }

        // A source that is not active and enabled plays nothing, as in the engine.
        public void Play()
        {
            if (!isActiveAndEnabled) return;
            _playing = clip != null;
            if (clip != null)
            {
                played.Add(clip);
                allPlayed.Add(clip);
            }
        }

        public void Stop()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot != null && isActiveAndEnabled)
            {
                played.Add(oneShot);
                allPlayed.Add(oneShot);
            }
        }
    }
}
