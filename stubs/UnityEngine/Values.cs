// Stand-in for the Unity engine (UnityEngine): value types, assets and engine services.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
    }

    // There is no renderer: the particle system shows nothing.
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear(bool withChildren)
        {
        }
    }

    // Log lines go to standard error, so that a host's screen on standard output stays readable.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The maximum is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineLoop.keyDown == key;
        }
    }

    public static class Application
    {
        // Levels are not loaded here: the request is kept for the host to act on.
        public static void LoadLevelAsync(string level)
        {
            EngineLoop.requestedLevel = level;
        }
    }
}
