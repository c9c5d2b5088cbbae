// A stand-in for the Unity engine, written from this game's calls and not from Unity's code:
// time, randomness, the log, keys, quitting, scenes, sound, animation flags and UI text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One frame is one fixed step.</summary>
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        // The maximum is left out.
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        P
    }

    /// <summary>The host holds and lets go of keys by name; down and up are true only in the frame they happen.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static void Hold(string key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void LetGo(string key)
        {
            if (held.Remove(key))
            {
                up.Add(key);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        // "Horizontal" is the right key against the left one.
        public static float GetAxisRaw(string axisName) => (held.Contains("right") ? 1f : 0f) - (held.Contains("left") ? 1f : 0f);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
    }

    public static class Application
    {
        /// <summary>For the host: set once Quit is called.</summary>
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
        }
    }

    public class AudioSource : Component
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

    public class Animator : Component
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            values[name] = value ? 1f : 0f;
        }

        public float GetFloat(string name) => values.GetValueOrDefault(name);
        public bool GetBool(string name) => values.GetValueOrDefault(name) != 0f;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>For the host: builds the scene of an index.</summary>
        public static Action<int> sceneBuilder;

        /// <summary>Clears the scene and has the host build the one of that index.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            sceneBuilder(sceneBuildIndex);
        }
    }
}
