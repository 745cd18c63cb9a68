// Stand-in for Unity's scenes, navigation agent, UI, TextMeshPro, Input System and ads service (no network: a
// non-empty game id succeeds). Not Unity.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int active;

        /// <summary>
        /// Switches scene and destroys every object at once, unlike Unity, where the new scene
        /// loads on the next frame and DontDestroyOnLoad objects survive.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                Object.Destroy(go);
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;

        /// <summary>
        /// Only stores the target, whereas Unity also plans a path over the nav mesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value = -1;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private readonly string binding;
        private bool enabled;

        public InputAction(string name = null, string binding = null)
        {
            this.binding = binding;
        }

        public void Enable()
        {
            enabled = true;
        }

        public T ReadValue<T>() where T : struct
        {
            return enabled && InputSystem.values.TryGetValue(binding, out object value) ? (T)value : default;
        }
    }

    public static class InputSystem
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void Set(string path, object value)
        {
            values[path] = value;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum UnityAdsInitializationError
    {
        INVALID_ARGUMENT
    }

    public interface IUnityAdsInitializationListener
    {
        void OnInitializationComplete();
        void OnInitializationFailed(UnityAdsInitializationError error, string message);
    }

    public static class Advertisement
    {
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId, bool testMode, IUnityAdsInitializationListener initializationListener)
        {
            Advertisement.testMode = testMode;
            if (!string.IsNullOrEmpty(gameId))
            {
                initializationListener.OnInitializationComplete();
            }
            else
            {
                initializationListener.OnInitializationFailed(UnityAdsInitializationError.INVALID_ARGUMENT, "Game ID is empty.");
            }
        }
    }
}
