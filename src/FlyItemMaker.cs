/*
 * Provides editor helpers for placed fly items. FreshFlyItemName makes the hierarchy order and the
 * names match the order of flyItemInstance. RangeLengthPosition spreads the flyItemLengthPosition
 * values over 0 to 1 in ordered slots with random jitter.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyItemMaker : MonoBehaviour
{
    public BuoyMaker buoyMaker;
    public bool averageInterverAndRandomRange = false;

    public GameObject flyItemControlPrefab;
    public float noiseStrength = 0.1f;
    public float maxNoise = 3;

    public float minflyItemLengthPositionInterval = 0.2f;
    public float minflyItemLengthPositionRandomRange = 0.2f;
    public List<float> flyItemLengthPosition = new List<float>();
    public List<float> flyItemLengthPositionOffsetStrength = new List<float>();

    public List<GameObject> flyItemInstance = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("FreshFlyItemName")]
    public void FreshFlyItemName()
    {
        string namePrefix = string.Empty;
        for (int index = 0; index < flyItemInstance.Count; ++index)
        {
            namePrefix = "FlyItem" + (index + 1).ToString();
            // Moving each instance to its list index in turn leaves the first entries as the first
            // siblings. The item at list index 2 becomes sibling 2 and is named FlyItem3.
            if (flyItemInstance[index].transform.GetSiblingIndex() != index)
            {
                flyItemInstance[index].transform.SetSiblingIndex(index);
            }
            if (flyItemInstance[index].name != namePrefix)
            {
                flyItemInstance[index].name = namePrefix;
            }
        }
    }

    #region FlyItem Maker Function

    [ContextMenu("RangeLengthPosition")]
    public void RangeLengthPosition()
    {
        if (averageInterverAndRandomRange)
        {
            // For n items, 0 to 1 is cut into 2n + 1 equal slices of alternating gap and slot. For
            // n = 2 each slice is 0.2, giving [0.2, 0.4] and [0.6, 0.8].
            minflyItemLengthPositionInterval = 1f / ((flyItemLengthPosition.Count * 2) + 1);
            minflyItemLengthPositionRandomRange = 1f / ((flyItemLengthPosition.Count * 2) + 1);
        }
        else
        {
            // The gap stays fixed and the slot takes the rest. For n = 2 and a gap of 0.2, the
            // slot is (1 − 0.6)/2 = 0.2.
            minflyItemLengthPositionRandomRange = (1 - (minflyItemLengthPositionInterval * (flyItemLengthPosition.Count + 1))) / flyItemLengthPosition.Count;
        }

        float basePosition = 0;
        for (int index = 0; index < flyItemLengthPosition.Count; ++index)
        {
            // Each slot begins one gap after the previous one ends, which keeps the values in
            // ascending list order.
            basePosition = (index * (minflyItemLengthPositionInterval + minflyItemLengthPositionRandomRange)) + minflyItemLengthPositionInterval;
            flyItemLengthPosition[index] = Random.Range(basePosition, basePosition + minflyItemLengthPositionRandomRange);
        }
    }
    #endregion
}
