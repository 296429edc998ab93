using UnityEngine;

/// <summary>
/// One view of the follow camera: where it sits behind and above its target.
/// </summary>
[System.Serializable]
public class SmoothFollowData
{
    public string name;
    public float distance = 10;
    public float height = 5;
    public float angle;
    public float lookHeight = 1;
    public float damping = 5;
}
