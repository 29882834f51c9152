// Stands in for the Unity engine, which can't be had here: the members that src/ and the start
// call, and the frame step that does the engine's work. What would show on screen is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Here Destroy hides the object, printing it as hidden, drops it from the engine's list
        /// and casts to GameObject, so it takes only that type; Unity destroys any Object and
        /// prints nothing.
        /// </summary>
        public static void Destroy(Object obj, float seconds) => Engine.After(seconds, () =>
        {
            ((GameObject)obj).SetActive(false);
            Engine.objects.Remove((GameObject)obj);
        });
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        /// <summary>
        /// Here the routine's first step waits for the timer pass at the end of a frame, and every
        /// yield must be a WaitForSeconds; Unity runs the first step inside StartCoroutine and also
        /// accepts yield return null.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.After(0, () => Engine.Resume(routine));

        public void Invoke(string method, float seconds) => Engine.After(seconds, () => Call(method));
    }

    public class GameObject : Object
    {
        public string name, tag;
        public bool activeSelf = true;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Console.WriteLine(name + (value ? " shown" : " hidden"));
        }
    }

    public class Animator : Component
    {
        Dictionary<string, int> values = new();

        public void SetInteger(string name, int value)
        {
            if (values.GetValueOrDefault(name) != value)
                Console.WriteLine($"{gameObject.name} {name} {value}");
            values[name] = value;
        }
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine(gameObject.name + " plays");
    }

    public class RectTransform : Component
    {
        Vector2 scale;

        public Vector2 localScale
        {
            get => scale;
            set
            {
                scale = value;
                Console.WriteLine($"{gameObject.name} scale {value.x:0.##}");
            }
        }
    }

    public record struct Vector2(float x, float y);

    public record WaitForSeconds(float seconds);

    public class SerializeField : Attribute { }

    public enum KeyCode { W, A, S, D }

    public static class Input
    {
        internal static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);

        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool isQuitting;

        public static void Quit() => isQuitting = true;
    }

    // The engine's part: the build list, the builder of a scene's objects, and the frame step.
    public static class Engine
    {
        public static string[] BuildList;
        public static Action<string> Builder;
        internal static string activeScene, pendingScene;
        internal static List<GameObject> objects = new();
        static List<(double at, Action act)> timers = new();
        static double time;

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static void After(double seconds, Action act) => timers.Add((time + seconds, act));

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                After(((WaitForSeconds)routine.Current).seconds, () => Resume(routine));
        }

        // A frame: the load asked for, with Start on its scripts; Update; then what is due on the clock.
        public static void Step(float seconds, KeyCode? key)
        {
            time += seconds;
            Input.pressed = key;
            if (pendingScene != null)
            {
                objects.Clear();
                timers.Clear();
                Console.WriteLine("Scene " + (activeScene = pendingScene));
                pendingScene = null;
                Builder(activeScene);
                Scripts().ForEach(s => s.Call("Start"));
            }
            Scripts().ForEach(s => s.Call("Update"));
            for (int i; (i = timers.FindIndex(t => t.at <= time)) >= 0;)
            {
                var act = timers[i].act;
                timers.RemoveAt(i);
                act();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.BuildList.Length)
                Engine.pendingScene = Engine.BuildList[sceneBuildIndex];
            else
                Debug.Log($"Scene {sceneBuildIndex} is not in the build list");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
