using UnityEngine;

/// <summary>
/// The game's time scale: the pause and lose menus set it to 0 and every resume sets it back to 1.
/// </summary>
public class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
