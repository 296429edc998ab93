/*
 * Sets an object's height: Start can set world y to targetHeight, and a context-menu action drops
 * the object onto ground found by a linecast.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour {
    public bool setHeight;
    public float targetHeight;
    public LayerMask linecastLayer;
    public float detectDistance = 100;
    void Start () {
        if(setHeight)
        {
            SetBarrierPositionHeigh();
        }
	}

    [ContextMenu("SetBarrierPositionHeigh")]
    public void SetBarrierPositionHeigh()
    {
        this.transform.position = new Vector3(transform.position.x,targetHeight, transform.position.z);

    }
    [ContextMenu("SetTargetLocalPosition")]
    public void SetTargetLocalPosition()
    {
        RaycastHit rayHit;
        
        // Casts from detectDistance above to twice detectDistance below, against linecastLayer
        // only; with 100 that spans y+100 down to y-200.
        if (Physics.Linecast(transform.position + (Vector3.up * detectDistance)
            , transform.position - (Vector3.up * detectDistance * 2), out rayHit, linecastLayer))
        {
            // A trigger hit leaves the object where it is; a solid hit places it targetHeight
            // above the hit point.
            if (rayHit.collider.isTrigger == false)
            {
                transform.position = rayHit.point + (Vector3.up * targetHeight);
            }
        }
    }

}
