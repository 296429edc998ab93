/*
 * Holds small static helpers: a desktop-platform test, a tolerant float comparison, and a quit
 * call.
 */
using UnityEngine;

public static class ExtensionMethod
{
    /// <summary>
    /// True on desktop players and editors, where the boat is driven from the keyboard.
    /// </summary>
    public static bool PcPlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.LinuxEditor:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Values count as equal when they differ by less than 0.0001 in absolute terms. For example,
    /// 1.00005 equals 1 but 1.0002 does not, and the tolerance does not scale with the size of the
    /// values.
    /// </summary>
    public static bool FloatEqule(this float value, float other)
    {
        return Mathf.Abs(value - other) < 0.0001f;
    }

    public static void Quit()
    {
        // Application.Quit is ignored when running inside the Unity editor.
        Application.Quit();
    }
}
