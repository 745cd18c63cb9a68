// Stand-in for the rest of UnityEngine: values in memory, with no physics or audio output. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and returns, so the caller keeps running, whereas a Unity player
        /// would also close.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;

        /// <summary>
        /// Moves the transform at once, whereas Unity applies the move during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime;
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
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

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }
}
