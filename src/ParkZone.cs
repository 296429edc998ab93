using UnityEngine;

/// <summary>
/// An optional parking area at the end of a track; while one exists the finish points the boat at it.
/// </summary>
public class ParkZone : MonoBehaviour
{
    private static ParkZone _instance;

    public static ParkZone GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }
}
