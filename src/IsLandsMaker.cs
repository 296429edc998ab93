/*
 * Holds island prefabs with local position, rotation and scale. At startup it instantiates each
 * one under this object, applies its saved transform, empties the list, then static-batches the
 * children.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rotation is stored as Euler angles, and LoadInfo turns it back into a quaternion. SaveInfo
/// followed by LoadInfo restores the same local transform.
/// </summary>
[System.Serializable]
public class IslandConfigure
{
    public Object islandPrefab;
    public Vector3 targetPosition = Vector3.zero;
    public Vector3 targetRotation = Vector3.zero;
    public Vector3 targetScale = Vector3.one;

    public void SaveInfo(Transform targetTransform)
    {
        targetPosition = targetTransform.localPosition;
        targetRotation = targetTransform.localRotation.eulerAngles;
        targetScale = targetTransform.localScale;
    }

    public void LoadInfo(ref Transform targetTransform)
    {
        targetTransform.localPosition = targetPosition;
        targetTransform.localRotation = Quaternion.Euler(targetRotation);
        targetTransform.localScale = targetScale;
    }
}

public class IsLandsMaker : MonoBehaviour
{
    public IsLandsLoader isLandsLoader;

    public List<IslandConfigure> isLandList = new List<IslandConfigure>();

    // Use this for initialization
    void Start()
    {
        if (isLandList.Count > 0)
        {
            SwitchToIsLandSceneObject();
        }
        // Combine runs after the islands are instantiated, so the new children are batched too.
        StaticBatchingUtility.Combine(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("SwitchToIsLandSceneObject")]
    public void SwitchToIsLandSceneObject()
    {
        SwitchToIsLandSceneObject(true);
    }

    public void SwitchToIsLandSceneObject(bool showProgress)
    {
        for (int i = 0; i < isLandList.Count; i++)
        {
            if (isLandList[i].islandPrefab != null)
            {
                // The cast expects islandPrefab to be a GameObject asset.
                Transform target = ((GameObject)Instantiate(isLandList[i].islandPrefab)).transform;
                target.parent = transform;
                isLandList[i].LoadInfo(ref target);
            }
        }
        // Clearing the list means a second call creates nothing more.
        isLandList.Clear();
    }
}
