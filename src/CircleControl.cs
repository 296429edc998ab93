/*
 * Runs a ring that the boat passes through. On entry by a non-trigger collider on the target
 * layer, the boat root's position in the ring's local space is checked against doorRange. The
 * result is a cross or a miss, which plays its sound and is reported to GameRunCtrl. Colliders
 * inside the ring are tracked in a list, so the ring hides only when the last one leaves. At
 * levels from freemodeLevelIndex upward, misses are not recorded, and the ring hides on exit only
 * after a cross.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CircleControl : MonoBehaviour
{
    public bool inHideFlag;
    public bool hasCrossTrigger = false;
    public bool missTriggerFlag = false;
    public string targetPlayerLayer = "Yatch";

    //穿过环的大小范围
    public float doorRange = 0.275f;

    public Vector3 inversePosition;
    public UITween circleTween;
    public Transform archTransform;
    public float rotationDegree = 360;
    public float rotationTweenTime = 0.25f;

    public BoxCollider triggerCollider;
    public Vector3 normalColliderSize;
    public Vector3 freeModeColliderSize;

    public List<Collider> triggerInList = new List<Collider>();

    public AudioSource crossSound;
    public AudioSource missSound;

    void Awake()
    {
        ResetCircleValue();
    }

    // Use this for initialization
    public void Start()
    {
        // In free mode the ring is hidden with zero tween time and then shown, so it appears
        // through its show tween.
        if (GameRunCtrl.GetSingle().inFreeMode)
        {
            HideCircle(0);
            ShowCircle();
        }
    }

    public void SetHasCrossTrigger()
    {
        RotationArch();
        hasCrossTrigger = true;
        missTriggerFlag = false;

        crossSound.loop = false;
        crossSound.mute = !Main.GetSingle().isSoundOn;
        crossSound.Play();
    }

    public void SetMissTrigger()
    {
        hasCrossTrigger = false;
        missTriggerFlag = true;

        missSound.loop = false;
        missSound.mute = !Main.GetSingle().isSoundOn;
        missSound.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region trigger check and inout function

    private void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other))
        {
            if (!triggerInList.Contains(other))
            {
                triggerInList.Add(other);
            }

            // Only the first qualifying entry after a reset decides cross or miss. Later entries
            // are ignored until ResetCircleValue clears both flags.
            if ((!hasCrossTrigger) && (!missTriggerFlag))
            {
                // The root's position is tested, not the collider's, so the boat's origin must
                // fall in the opening. With doorRange 0.275, a local point of (0.2, -0.1) is a
                // cross and (0.3, 0) is a miss.
                inversePosition = transform.InverseTransformPoint(other.transform.root.position);
                if ((Mathf.Abs(inversePosition.x) <= doorRange) && (Mathf.Abs(inversePosition.y) <= doorRange))
                {
                    SetHasCrossTrigger();
                    GameRunCtrl.GetSingle().CircleOnTriggerEnter(this);
                }
                else
                {
                    // Below freemodeLevelIndex an off-centre pass counts as a miss. At or above it
                    // nothing is recorded, so a later entry can still score a cross.
                    if(Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex)
                    {
                        SetMissTrigger();
                        GameRunCtrl.GetSingle().CircleOnTriggerEnter(this);
                    }
                }
            }
        }
    }

    bool TriggerCondition(Collider other)
    {
        if ((!other.isTrigger) && (other.gameObject.layer == LayerMask.NameToLayer(targetPlayerLayer)))
        { return true; }

        return false;
    }

    public void ResetCircleValue()
    {
        hasCrossTrigger = false;
        missTriggerFlag = false;

        inHideFlag = false;
        triggerInList.Clear();
    }

    public void OnTriggerExit(Collider other)
    {
        if (TriggerCondition(other) && triggerInList.Contains(other))
        {
            triggerInList.Remove(other);
            // Waiting for the list to empty means a boat with several colliders hides the ring
            // only once the last of them has left.
            if ((triggerInList.Count == 0) && (!inHideFlag))
            {
                // Below freemodeLevelIndex, any exit hides the ring. At or above it, the ring
                // hides only after a cross.
                if (Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex
               || (Main.GetSingle().nowlevel >= Main.GetSingle().freemodeLevelIndex && hasCrossTrigger))
                {
                    HideCircle();
                }
            }
        }
    }
    #endregion

    #region circle tween control

    [ContextMenu("HideCircle")]
    public void HideCircle()
    {
        HideCircle(circleTween.hideTime);
    }

    public void HideCircle(float tweenTime)
    {
        // The configured hideTime is swapped for the requested time only around the Hide call and
        // then restored, so HideCircle(0) does not change later hides.
        float providedHideTime = circleTween.hideTime;
        circleTween.hideTime = tweenTime;
        circleTween.Hide();
        circleTween.hideTime = providedHideTime;
        inHideFlag = true;
    }

    [ContextMenu("ShowCircle")]
    public void ShowCircle()
    {
        circleTween.Show();
        inHideFlag = false;
    }

    public void RotationArch()
    {
        // Adds rotationDegree around the world up axis to the current angles; FastBeyond360 turns
        // through the whole angle, so a full 360 gives one spin.
        archTransform.DORotate(archTransform.rotation.eulerAngles + Vector3.up * rotationDegree, rotationTweenTime, RotateMode.FastBeyond360);
    }
    #endregion

    #region Collider
    [ContextMenu("SetNormalCollider")]
    public void SetNormalCollider()
    {
        triggerCollider.size = normalColliderSize;
    }

    [ContextMenu("SetFreeModeCollider")]
    public void SetFreeModeCollider()
    {
        triggerCollider.size = freeModeColliderSize;
    }
    #endregion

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
    }
}
