/*
 * Builds scene objects from an editable list of IslandConfigure entries. Each entry with a prefab
 * is instantiated and renamed with a one-based number if it matches the circle or money prefab. It
 * is then parented here and passed to LoadInfo. The list is cleared afterwards, so Awake rebuilds
 * only while entries remain. RangeLengthPosition spreads the circleLengthPosition values over 0 to
 * 1 in ordered slots with random jitter.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircleMaker : MonoBehaviour
{
    public BuoyMaker buoyMaker;
    public bool averageInterverAndRandomRange = false;

    public GameObject circleControlPrefab;
    public GameObject moneyPrefab;
    public float noiseStrength = 0.1f;
    public float maxNoise = 3;

    public float minCircleLengthPositionInterval = 0.2f;
    public float minCircleLengthPositionRandomRange = 0.2f;
    public List<float> circleLengthPosition = new List<float>();
    public List<float> circleLengthPositionOffsetStrength = new List<float>();

    public List<GameObject> circleControlInstance = new List<GameObject>();
    public List<IslandConfigure> circleList = new List<IslandConfigure>();

    void Awake()
    {
        if (circleList.Count > 0)
        {
            SwitchToCircleSceneObject();
        }
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    #region Circle Maker Function

    [ContextMenu("RangeLengthPosition")]
    public void RangeLengthPosition()
    {
        if (averageInterverAndRandomRange)
        {
            // Splits 0 to 1 into 2n + 1 equal slices, alternating gap and random slot. For n = 3
            // each slice is 1/7, and the values fall in [1/7, 2/7], [3/7, 4/7] and [5/7, 6/7].
            minCircleLengthPositionInterval = 1f / ((circleLengthPosition.Count * 2) + 1);
            minCircleLengthPositionRandomRange = 1f / ((circleLengthPosition.Count * 2) + 1);
        }
        else
        {
            // The gap stays fixed and the random slot takes the remaining length. For n = 3 and a
            // gap of 0.2, the slot is (1 − 0.8)/3 ≈ 0.067, giving [0.2, 0.267], [0.467, 0.533] and
            // [0.733, 0.8].
            minCircleLengthPositionRandomRange = (1 - (minCircleLengthPositionInterval * (circleLengthPosition.Count + 1))) / circleLengthPosition.Count;
        }

        float basePosition = 0;
        for (int index = 0; index < circleLengthPosition.Count; ++index)
        {
            // Each slot starts one gap after the previous slot ends, so the values stay in list
            // order.
            basePosition = (index * (minCircleLengthPositionInterval + minCircleLengthPositionRandomRange)) + minCircleLengthPositionInterval;
            circleLengthPosition[index] = Random.Range(basePosition, basePosition + minCircleLengthPositionRandomRange);
        }
    }
    #endregion

    #region Switch To Circle SceneObject

    [ContextMenu("SwitchToCircleSceneObject")]
    public void SwitchToCircleSceneObject()
    {
        SwitchToCircleSceneObject(true);
    }

    public void SwitchToCircleSceneObject(bool showProgress)
    {
        circleControlInstance.Clear();
        for (int index = 0; index < circleList.Count; ++index)
        {
            if (circleList[index].islandPrefab != null)
            {
                Transform instance = ((GameObject)Instantiate(circleList[index].islandPrefab)).transform;
                circleControlInstance.Add(instance.gameObject);
                // Matching is by prefab name, not by reference, so any prefab sharing that name is
                // renamed too.
                if (circleList[index].islandPrefab.name == circleControlPrefab.name)
                {
                    // Keeps the name from where the prefab name starts and appends the one-based
                    // index. A clone named "Ring(Clone)" at index 2 becomes "Ring(Clone)3".
                    instance.name = instance.name.Substring(instance.name.IndexOf(circleControlPrefab.gameObject.name)) + (index + 1).ToString();
                }
                if(moneyPrefab != null && circleList[index].islandPrefab.name == moneyPrefab.name)
                {
                    instance.name = instance.name.Substring(instance.name.IndexOf(moneyPrefab.gameObject.name)) + (index + 1).ToString();
                }
                instance.parent = transform;
                // The transform is passed by ref, so LoadInfo may assign a different transform to
                // the local.
                circleList[index].LoadInfo(ref instance);
            }
        }
        circleList.Clear();
    }
    #endregion

}
