/*
 * Marks a spawn point for a fly item. When a trigger collider on the BoatAreaTrigger layer enters
 * its sphere, it asks the manager to create a fly item here, but only while the manager's fly item
 * count is below the level's target. When that area leaves, the item made here is unregistered and
 * destroyed. Its gizmo icon turns red when selected.
 */
using UnityEngine;

public class FlyItemFreemodeMaker : MonoBehaviour
{
    public CircleTriggerMakerManager triggermakerManager;
    public GameObject currentflyItem;
    public SphereCollider triggerCollider;

    public void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor, which names the
        // object after the type.
        gameObject.name = typeof(FlyItemFreemodeMaker).ToString();
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if(Condition(other))
        {
            if (triggermakerManager.flyItemList.Count < LevelTimeManager.GetInstance().targetShowFlyItemCount)
            {
                // CreateFlyItem returns null when the probability roll fails or the boat is too
                // close, so currentflyItem can stay empty.
                currentflyItem = triggermakerManager.CreateFlyItem(this.transform);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (Condition(other))
        {
            // Only the item this point created is removed, so items from other points are not
            // touched.
            if (currentflyItem != null)
            {
                triggermakerManager.RemoveFlyitem(currentflyItem);
                Destroy(currentflyItem);
            }
        }
    }

    public bool Condition(Collider other)
    {
        // Only trigger colliders on BoatAreaTrigger count, which means the boat's area volume
        // drives spawning.
        if ((other.isTrigger) && (other.gameObject.layer == LayerMask.NameToLayer("BoatAreaTrigger")))
        { return true; }
        return false;
    }

    void OnDrawGizmos()
    {
        DrawGizmo();
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }

    void DrawGizmo(bool isSelect = false)
    {
        Color color = isSelect ? Color.red : Color.yellow;
        string iconPath = isSelect ? "TriggerPoint/Selected.png" : "TriggerPoint/UnSelected.png";
        Gizmos.color = color;
        Gizmos.DrawIcon(transform.position, iconPath);
    }
}
