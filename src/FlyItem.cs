using UnityEngine;

/// <summary>
/// A flying pickup; it reports the boat's entry to GameRunCtrl, which decides the award.
/// </summary>
public class FlyItem : MonoBehaviour
{
    public bool hasBeenTrigger;
    public string targetPlayerLayer = "Yatch";

    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger && other.gameObject.layer == LayerMask.NameToLayer(targetPlayerLayer))
        {
            GameRunCtrl.GetSingle().OnFlyItemTriggerEnter(this);
        }
    }
}
