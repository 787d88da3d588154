// A plain stand-in for the Unity engine, written for this game's scripts: animation, sound, sprites and canvases.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        string state;

        // The project's animator controller, an asset: the state that the current one and the parameters lead to.
        public Func<string, Animator, string> runtimeAnimatorController { get; set; }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out var value) ? value : 0;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        // The clip of the current state bears its name.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            // The layer index is ignored; Unity returns the clips of the layer asked for.
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } };
        }

        // Once a frame, after Update.
        internal void Move()
        {
            state = runtimeAnimatorController?.Invoke(state, this) ?? state;
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class AnimationClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder { get; set; }
    }

    // Art is a blank placeholder: a sprite is its name.
    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
    }
}
