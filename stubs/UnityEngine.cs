// Stand-in for the Unity engine: what the scripts call, and Time.Step, the host's frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.world.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Destroy removes the object from the world at once and accepts only a GameObject, so a
        /// component throws on the cast; Unity also destroys components, and does so after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.world.Remove((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            world.Add(this);
        }

        public bool activeSelf { get; private set; }

        internal bool live => activeSelf && world.Contains(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            if (activeSelf)
                (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on the
        /// object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value)
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                    behaviour.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        bool awake;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
                Time.starts.Add(this);
            }
            Send("OnEnable");
        }

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Time.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Time.coroutines.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;

        internal void Resume()
        {
            if (!routine.MoveNext())
            {
                Time.coroutines.Remove(this);
                return;
            }
            frame = Time.frameCount;
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static float time;
        internal static int frameCount;
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void Step(float deltaTime)
        {
            time += deltaTime;
            frameCount++;
            foreach (var load in SceneManagement.SceneManager.loads.ToList())
                load.Advance();
            foreach (var behaviour in starts.Where(b => b.gameObject.live).ToList())
            {
                starts.Remove(behaviour);
                behaviour.Send("Start");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.gameObject.live)
                    coroutines.Remove(coroutine);
                else if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && time >= coroutine.resumeAt)
                    coroutine.Resume();
            }
        }
    }

    public record struct Color(float r, float g, float b, float a = 1f);

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() => Debug.Log("Unused assets unloaded");
    }

    public class AsyncOperation
    {
        internal string sceneName;

        public float progress { get; private set; }

        public bool allowSceneActivation;

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                // Progress rises by a fixed 0.25 per step in this stub, whereas Unity's reflects
                // the actual loading.
                progress = Math.Min(0.9f, progress + 0.25f);
            }
            else if (allowSceneActivation)
            {
                progress = 1f;
                SceneManagement.SceneManager.loads.Remove(this);
                Debug.Log("Scene " + sceneName + " is now active");
            }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here; in Unity it is a read-only property reporting the device's
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ColorBlock colors;
    }

    public record struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { sceneName = sceneName };
            loads.Add(operation);
            return operation;
        }
    }
}
