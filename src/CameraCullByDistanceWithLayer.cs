/*
 * Applies per-layer cull distances to the attached camera from a 32-slot array, one slot for each
 * Unity layer; the helper methods fill slots from the camera's far clip plane.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour
{
    public string[] layerName = new string[32];
    public float[] cullDistance = new float[32];

    // Use this for initialization
    void Start()
    {
        GetComponent<Camera>().layerCullDistances = cullDistance;
    }

    public void DefaultData()
    {
        for(int i=0;i<cullDistance.Length;i++)
        {
            cullDistance[i] = GetComponent<Camera>().farClipPlane;
        }
    }
    public void FreashData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            // Slots at or below zero take the far clip plane distance, and positive slots keep
            // their value.
            if(cullDistance[i] <= 0)
                cullDistance[i] = GetComponent<Camera>().farClipPlane;
        }
    }
}
