// Stand-in for the Unity engine's Camera, Animator, AudioSource, AudioClip and script attributes. What a
// player would see and hear is printed instead: a trigger set on an animator and a sound played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// Picks the first active object tagged MainCamera that has a Camera, without checking that
        /// the Camera is enabled, whereas Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            Vector3 local = new Vector3((position.x * 2f / Screen.width - 1f) * tan * Screen.width / Screen.height, (position.y * 2f / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1f;

        public void SetTrigger(string name) => Host.Say(gameObject.name + " animator: " + name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        /// <summary>
        /// volumeScale is ignored here, while in Unity it scales the clip's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (enabled && gameObject.activeInHierarchy && clip != null)
            {
                Host.Say("sound: " + clip.name);
            }
        }
    }

    /// <summary>
    /// A blank placeholder for a sound: it has only its name.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
