// A stand-in for the Unity engine: what the scripts call and what Unity's player does for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes a GameObject from the active scene at once and does nothing for other objects,
        /// unlike Unity, which also destroys components and does so after the current frame's
        /// update.
        /// </summary>
        public static void Destroy(Object obj) => SceneManager.GetActiveScene().objects.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new();
        List<Component> components = new();

        public GameObject(string name) { this.name = name; SceneManager.GetActiveScene().objects.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A message that no component handles is ignored here, unlike Unity, which by default logs
        /// an error.
        /// </summary>
        public void SendMessage(string method, params object[] args) => Array.ForEach(GetComponents<Component>(), c => c.Call(method, args));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class MonoBehaviour : Component
    {
        internal List<(string method, int frame)> invokes = new();

        public void Invoke(string method, float delay) => invokes.Add((method, Time.frameCount + (int)Math.Round(delay / Time.fixedDeltaTime)));
    }

    public class Transform
    {
        public Quaternion rotation;

        // Adds Euler angles: exact for turns about one axis.
        public void Rotate(float x, float y, float z) => rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position;

        public void AddForce(float x, float y, float z, ForceMode mode) => velocity = velocity + new Vector3(x, y, z) * Time.fixedDeltaTime;
    }

    public class Collision
    {
        public GameObject collider;
        public GameObject gameObject;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Input
    {
        internal static string[] held;

        /// <summary>
        /// A name that is not a key gives false here, unlike Unity, which throws.
        /// </summary>
        public static bool GetKey(string name) => held.Contains(name);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static int frameCount;
        public static float time => frameCount * fixedDeltaTime;
    }

    // Runs one frame with the keys held.
    public static class Player
    {
        public static void Frame(string[] keys)
        {
            Input.held = keys;
            Time.frameCount++;
            Each<MonoBehaviour>(b => b.Call("FixedUpdate"));
            Each<Rigidbody>(r => r.position = r.position + r.velocity * Time.fixedDeltaTime);
            Each<MonoBehaviour>(b => b.Call("Update"));
            Each<MonoBehaviour>(b => b.invokes.FindAll(i => i.frame <= Time.frameCount).ForEach(due =>
            {
                b.invokes.Remove(due);
                b.Call(due.method);
            }));
        }

        internal static void Each<T>(Action<T> act) => Array.ForEach(SceneManager.GetActiveScene().objects.SelectMany(o => o.GetComponents<T>()).ToArray(), act);
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public int buildIndex;
        /// <summary>
        /// Gives the build index as text, unlike Unity, which gives the scene's name.
        /// </summary>
        public string name => buildIndex.ToString();
        internal List<GameObject> objects = new();

        public GameObject[] GetRootGameObjects() => objects.ToArray();
    }

    public static class SceneManager
    {
        static Scene active = new();
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(int.Parse(sceneName));

        /// <summary>
        /// Loads at once and runs Start immediately here, unlike Unity, which completes the load in
        /// the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active);
            Player.Each<MonoBehaviour>(b => b.Call("Start"));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Audio { }
