// Stand-in for the Unity engine, not Unity: input, cursor, time, quitting and logging.
using System.Collections.Generic;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public enum KeyCode { A, C, D, E, O, S, W, Space, Escape, Alpha1, Alpha2 }

    public static class Input
    {
        /// <summary>Host: the keys going down in the coming frame (held during it), cleared after it.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>Host: the keys held until the host lets them go.</summary>
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>Host: the mouse motion of the coming frame, cleared after it.</summary>
        public static float mouseX, mouseY;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key) || keysHeld.Contains(key);
        public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxis(string axis) => axis switch
        {
            "Horizontal" => Pair(KeyCode.D, KeyCode.A),
            "Vertical" => Pair(KeyCode.W, KeyCode.S),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0,
        };

        static float Pair(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void Quit()
        {
            FrameLoop.Print("the game quit");
            FrameLoop.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => FrameLoop.Print(message.ToString());
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }
}
