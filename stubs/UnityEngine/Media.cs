// Stand-in for the Unity engine: animation, sound, rendering, video and UI, as plain state;
// what a player would see or hear is printed.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object { }
    public class AudioClip : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>A state's name stands as its tag.</summary>
        public bool IsTag(string tag) => tag == state;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetTrigger(string name) => parameters[name] = true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            parameters[name] = dampTime > 0 ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        string playing;
        public bool Play() { playing = clip?.name; return clip; }
        public void Stop() => playing = null;
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Stays true until Stop, however short the clip; in Unity isPlaying turns false by itself
        /// once a non-looping clip has finished.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + clip?.name);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Debug.Log("Sound: " + clip?.name + (volumeScale != 1 ? " at " + volumeScale.ToString("0.###", CultureInfo.InvariantCulture) : ""));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public float weight;
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }
    public enum VideoRenderMode { MaterialOverride }
    public enum VideoAudioOutputMode { AudioSource }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoClip clip;
        public VideoRenderMode renderMode;
        public Renderer targetMaterialRenderer;
        public string targetMaterialProperty;
        public VideoAudioOutputMode audioOutputMode;
        /// <summary>
        /// As with AudioSource here, nothing sets this back to false; Unity's player stops
        /// reporting playing when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        readonly Dictionary<ushort, AudioSource> audioTargets = new Dictionary<ushort, AudioSource>();

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => audioTargets[trackIndex] = source;
        public AudioSource GetTargetAudioSource(ushort trackIndex) => audioTargets.GetValueOrDefault(trackIndex);

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Video: " + clip?.name + " on " + targetMaterialRenderer?.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        /// <summary>
        /// Starts black here, while a Unity UI Graphic such as Image starts white.
        /// </summary>
        public Color color = Color.black;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get => value;
            set { this.value = value; Debug.Log(name + ": " + value); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
