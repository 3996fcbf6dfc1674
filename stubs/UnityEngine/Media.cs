// Stand-in for the Unity engine, not Unity: animators, sound, lights, cameras and a renderer that
// draws nothing. What a player would hear or see is printed as it happens.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, (string method, float length)> events = new Dictionary<string, (string, float)>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) == value) return;
            bools[name] = value;
            FrameLoop.Print($"{this.name}: {name} = {(value ? "true" : "false")}");
            if (value && events.TryGetValue(name, out var e)) FrameLoop.StartCoroutine(this, AnimationEvent(e.method, e.length), null);
        }

        /// <summary>Host: the clip that the parameter starts calls the method when it ends, as an animation event.</summary>
        public void AddEvent(string parameter, string method, float clipLength) => events[parameter] = (method, clipLength);

        IEnumerator AnimationEvent(string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            SendMessage(method);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp(value, 0, 1);
        }

        public void Play() => FrameLoop.Print($"{name} plays {clip?.name}");
        public void PlayOneShot(AudioClip clip) => FrameLoop.Print($"{name} plays {clip?.name} once");
        public void Stop() => FrameLoop.Print($"{name} stops {clip?.name}");
    }

    public class AudioListener : Behaviour { }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public class Material : Object { }

    /// <summary>Holds, in place of pixels, a line saying what was drawn into it.</summary>
    public class RenderTexture : Object
    {
        public string image;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) => dest.image = source.image;
        public static void Blit(RenderTexture source, RenderTexture dest, Material material) => dest.image = source.image + " through " + material.name;
    }
}
