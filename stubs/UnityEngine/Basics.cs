// Stand-in for the Unity engine: its plain values and the host's settings (mouse, screen, frame time).
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public enum ForceMode { Impulse }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
    }

    public static class Time
    {
        /// <summary>
        /// Here each frame is a fixed 0.02 seconds and the field can be written, unlike Unity,
        /// where deltaTime is read-only and follows each frame's real duration.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the host for one frame; the frame clears it.
        public static bool leftButtonDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
