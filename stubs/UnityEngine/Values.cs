// A stand-in for the Unity engine: vectors, colours, log, random numbers, time, input, screen and application.
using System;
using System.Globalization;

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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => min < max ? source.Next(min, max) : min;

        /// <summary>Both ends are included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (source.Next(16777217) / 16777216f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here. Unity's value varies with each frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
    }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Landscape;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting. Unity's Quit also ends a built player, so here the host must watch
        /// the event to stop.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>One fixed orthographic camera: 10 pixels a world unit, world origin at screen (400, 300).</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    // Takes the first active object with a Camera. Unity's main is the enabled
                    // camera tagged MainCamera.
                    if (o.activeInHierarchy && o.GetComponent<Camera>() is Camera camera) return camera;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(400 + 10 * p.x, 300 + 10 * p.y, p.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 400) / 10, (p.y - 300) / 10, p.z);
    }
}
