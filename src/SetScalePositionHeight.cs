/*
 * A tool that scales the world heights of listed transforms and undoes those scalings in reverse
 * order. The Fresh methods fill targetTransform from direct children and setPositionList from
 * SetPosition components below. The last action asks each listed SetPosition to snap to the
 * ground. oldPosition and newPosition hold only the last transform processed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetScalePositionHeight : MonoBehaviour
{
    public Vector3 oldPosition;
    public Vector3 newPosition;
    public float scaleValue = 1;
    public List<float> scaleHistory = new List<float>();
    public List<Transform> targetTransform = new List<Transform>();
    public List<SetPosition> setPositionList = new List<SetPosition>();
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    

    }


    [ContextMenu("SetScale")]
    public void SetScale()
    {
        // Zero is refused because UndoScale divides by the stored factor.
        if(scaleValue == 0)
        {
            return;
        }
        // The factor is stored before scaling so UndoScale can divide by it: y 10 scaled by 2
        // becomes 20, and undoing gives 10 again.
        scaleHistory.Add(scaleValue);
        for(int i = 0; i < targetTransform.Count; i++)
        {
            oldPosition = targetTransform[i].position;
            newPosition = oldPosition;
            newPosition.y *= scaleValue;
            targetTransform[i].position = newPosition;
        }
    }
    [ContextMenu("UndoScale")]
    public void UndoScale()
    {
        if(scaleHistory.Count < 1)
        {
            return;
        }
        // Pops the latest factor and also leaves it in scaleValue, so the next SetScale repeats
        // that factor.
        scaleValue = scaleHistory[scaleHistory.Count - 1];
        scaleHistory.RemoveAt(scaleHistory.Count - 1);
        for (int i = 0; i < targetTransform.Count; i++)
        {
            oldPosition = targetTransform[i].position;
            newPosition = oldPosition;
            newPosition.y /= scaleValue;
            targetTransform[i].position = newPosition;
        }
    }

    [ContextMenu("FreshTargetScaleList")]
    public void FreshTargetScaleList()
    {
        targetTransform.Clear();
        // Only direct children are taken, not deeper descendants.
        for (int i = 0; i < transform.childCount; i++)
        {
            targetTransform.Add(transform.GetChild(i));
        }
    }
    [ContextMenu("FreshsetPositionListList")]
    public void FreshsetPositionListList()
    {
        setPositionList.Clear();
        // This includes this object itself and all active descendants.
        setPositionList.AddRange(gameObject.GetComponentsInChildren<SetPosition>());
    }
    [ContextMenu("SetPositionSetTargetLocalPosition")]
    public void SetPositionSetTargetLocalPosition()
    {
        for (int i = 0; i < setPositionList.Count; i++)
        {
            setPositionList[i].SetTargetLocalPosition();
        }
    }
}
