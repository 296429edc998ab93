/*
 * Moves this object on x and z in fixed steps of maxRange so it stays near the followed transform.
 * When no target is set, the target is taken from DW_BoatController. Start and every Update first
 * check for a target, then the range.
 */
using UnityEngine;

public class WaterAreaControl : MonoBehaviour {
    public Vector3 targetPosition;
    public Vector3 currentDistance;
    public float maxRange = 100;
    public Transform followTargetTransform;
    public Transform root;
	// Use this for initialization
	void Start ()
    {
        root = transform;
        CheckFollowTargetNull();
        CheckRange();
	}
    void Update()
    {
        CheckFollowTargetNull();
        CheckRange();
    }
    public void CheckFollowTargetNull()
    {
        // While no target exists, the position resets to x 0 and z 0 and keeps targetPosition's y.
        // This also happens once on the frame the boat is found.
        if(followTargetTransform == null)
        {
            if (DW_BoatController.GetSingle() != null)
            {
                followTargetTransform = DW_BoatController.GetSingle().transform;
            }
            targetPosition.x = 0;
            targetPosition.z = 0;
            root.position = targetPosition;
        }
    }
    public void CheckRange()
    {
        if (followTargetTransform == null)
        {
            return;
        }
        currentDistance = followTargetTransform.position - root.position;
        // A negative maxRange is treated as its magnitude.
        maxRange = Mathf.Abs(maxRange);
        // At most one step per axis per frame: with maxRange 100 and the boat 250 ahead on x from
        // x 0, the object moves to 100, to 200 on the next frame, then stops with 50 left.
        if (currentDistance.x > maxRange)
        {
            targetPosition.x += maxRange;
        }
        else if (currentDistance.x < -maxRange)
        {
            targetPosition.x += -maxRange;
        }
        if (currentDistance.z > maxRange)
        {
            targetPosition.z += maxRange;
        }
        else if (currentDistance.z < -maxRange)
        {
            targetPosition.z += -maxRange;
        }
        root.position = targetPosition;
    }
}
