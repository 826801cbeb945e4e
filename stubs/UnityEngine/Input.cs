// Stand-in for the engine's Input, Screen, Time and Application. There is no device here: the
// host (the example or a test) sets the pointer, touches, wheel and screen, and the player loop
// (PlayerLoop.Frame) applies them one frame at a time.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        // Set by the host for the next frame.
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static float mouseScrollWheel;
        public static Touch[] touches = new Touch[0];

        static bool held_last_frame, down, up;

        internal static void next_frame()
        {
            down = mouseHeld && !held_last_frame;
            up = !mouseHeld && held_last_frame;
            held_last_frame = mouseHeld;
        }

        internal static void clear()
        {
            mousePosition = new Vector3(0, 0, 0);
            mouseHeld = held_last_frame = down = up = false;
            mouseScrollWheel = 0f;
            touches = new Touch[0];
        }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? mouseScrollWheel : 0f; }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 30f;
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static bool isPlaying = true;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
    }
}
