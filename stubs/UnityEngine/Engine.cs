// Stand-in for Unity: the frame loop, the scene set, the held keys, saved ints and random numbers
// that the game's scripts and the start program call. It draws nothing: each visible change prints
// one line with the game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames of the current scene. Whoever drives it (the start program in real time, the
    /// tests in fixed steps) registers the scenes, sets the held keys and calls Step.
    /// </summary>
    public static class Engine
    {
        public static double time;
        public static int frame;
        public static bool quit;
        public static string scene;
        public static MonoBehaviour current;
        public static Dictionary<string, Func<MonoBehaviour>> scenes = new Dictionary<string, Func<MonoBehaviour>>();
        internal static string pending;

        public static void Step(double delta)
        {
            time += delta;
            frame++;
            if (current != null)
            {
                current.Frame();
            }

            // A load asked for during the frame drops the scene, with its coroutines, at its end.
            if (pending != null)
            {
                scene = pending;
                pending = null;
                current = scenes[scene]();
                Print(scene + " loaded");
            }
        }

        public static void Print(string text)
        {
            Console.WriteLine($"{time,7:0.00} {text}");
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Print("quit");
        }
    }

    public enum KeyCode { Space, Escape, Z, X, C }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    /// <summary>Saved ints, kept for the program's run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key)
        {
            ints.TryGetValue(key, out int value);
            return value;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
