using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The follow camera: keeps its camera behind the target in the current view, orbited by angleOffset.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public Camera followCamera;
    public List<SmoothFollowData> cameraList = new List<SmoothFollowData>();
    public string cameraName;
    public float angleOffset;

    private SmoothFollowData currentData;

    void Awake()
    {
        if (followCamera == null)
        {
            followCamera = GetComponent<Camera>();
        }
    }

    void Start()
    {
        if (currentData == null && cameraList.Count > 0)
        {
            ChangeCameraByName(string.IsNullOrEmpty(cameraName) ? cameraList[0].name : cameraName);
        }
        UpdateCamera(true, false);
    }

    void LateUpdate()
    {
        UpdateCamera(true, true);
    }

    public SmoothFollowData ReturnCamera(string name)
    {
        return cameraList.Find(data => data.name == name);
    }

    public void ChangeCameraByName(string name)
    {
        SmoothFollowData data = ReturnCamera(name);
        if (data != null)
        {
            currentData = data;
            cameraName = name;
        }
    }

    /// <summary>
    /// Places the camera for the current view; useAngleOffset adds the orbit angle, smooth eases toward
    /// the place instead of jumping there.
    /// </summary>
    public void UpdateCamera(bool useAngleOffset, bool smooth)
    {
        if (target == null || currentData == null)
        {
            return;
        }
        float yaw = target.eulerAngles.y + currentData.angle + (useAngleOffset ? angleOffset : 0);
        Vector3 wanted = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * currentData.distance + Vector3.up * currentData.height;
        transform.position = smooth ? Vector3.Lerp(transform.position, wanted, currentData.damping * Time.deltaTime) : wanted;
        transform.LookAt(target.position + Vector3.up * currentData.lookHeight);
    }
}
