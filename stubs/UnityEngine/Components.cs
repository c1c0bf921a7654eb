// Stand-in for the engine components the scripts touch: Renderer, Animation (named states, no clip
// playback over time), ParticleSystem (play state and emission settings, nothing drawn), AudioSource
// and AudioClip (no audio device).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationClip : Object { }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public float normalizedTime;
        internal bool playing;
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName });

        public AnimationState this[string name] => states.Find(s => s.name == name);

        public bool Play(PlayMode mode) => clip != null && Play(clip.name, mode);

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState other in states) other.playing = false;
            state.playing = true;
            state.normalizedTime = 0;
            return true;
        }

        // As in Unity, a queued clip is a copy of its state that plays when the others end.
        public AnimationState PlayQueued(string animation)
        {
            var queued = new AnimationState { name = animation + " - Queued Clone" };
            states.Add(queued);
            return queued;
        }

        public bool IsPlaying(string name) => this[name]?.playing == true;

        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
    }

    public class ParticleSystem : Component
    {
        bool emissionEnabled = true;
        MinMaxCurve rate;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value; }
            // A constant rate is its own multiplier: setting one sets the other.
            public float rateOverTimeMultiplier { get => system.rate.constant; set => system.rate.constant = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
    }

    public class AudioClip : Object { }
}
