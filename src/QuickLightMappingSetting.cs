/*
 * At Start, combines this object's child hierarchy into static batches for rendering.
 */
using UnityEngine;

public class QuickLightMappingSetting : MonoBehaviour
{
    public Light[] sceneLight;
    public LightShadows normalShadow;
    public LightShadows lightMappingShadow = LightShadows.Hard;
    public GameObject[] notLightmappingObjects;
	void Start ()
    {
        StaticBatchingUtility.Combine(gameObject);
	}
}
