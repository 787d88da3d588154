// A plain stand-in for the Unity engine, written for this game's scripts: the input that the host feeds, the screen and the application.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static float horizontal;
        static float vertical;
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// An unknown axis gives 0 here, unlike Unity, which throws; nor is the value smoothed.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        // The host's input for the frames to come: the axes and the buttons held, each one down on the first of those frames.
        public static void Hold(float horizontal_axis, float vertical_axis, params string[] buttons)
        {
            horizontal = horizontal_axis;
            vertical = vertical_axis;
            held = new HashSet<string>(buttons);
            down = new HashSet<string>(buttons);
        }

        internal static void End_Frame()
        {
            down.Clear();
        }
    }

    public static class Screen
    {
        // There is no window here: the host prints what the screen shows.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Application
    {
        // The host's loop runs while this holds.
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit()
        {
            isPlaying = false;
        }
    }
}
