using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One boat on the garage stage: it slides in and out when the player browses, and its speed and
/// handling grow with its upgrade level.
/// </summary>
public class CarSelectItem : MonoBehaviour
{
    public DW_BoatController targetBoat;
    public BoatPainter boatPainter;
    public float slideDistance = 10;
    public float speedPerLevel = 2;
    public float handlingPerLevel = 1.5f;

    private float baseSpeed;
    private float baseHandling;
    private int currentLevel = 1;

    /// <summary>
    /// The upgrade level; setting it applies the level to the boat's stats.
    /// </summary>
    public int level
    {
        get { return currentLevel; }
        set
        {
            currentLevel = value;
            targetBoat.maxRigidbodyVelocity = baseSpeed + (value - 1) * speedPerLevel;
            targetBoat.RotationSpeed = baseHandling + (value - 1) * handlingPerLevel;
        }
    }

    public float XLocalPosition
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
    }

    public float YLocalPosition
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
    }

    public void Init()
    {
        baseSpeed = targetBoat.maxRigidbodyVelocity;
        baseHandling = targetBoat.RotationSpeed;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Slides in from the side moveDirection gives, after offset seconds; a zero duration places it at once.
    /// </summary>
    public void Show(int previousIndex, int index, int moveDirection, float duration, float offset)
    {
        DOTween.Kill(transform);
        gameObject.SetActive(true);
        if (duration <= 0 || previousIndex == index)
        {
            XLocalPosition = 0;
            return;
        }
        XLocalPosition = moveDirection * slideDistance;
        transform.DOMove(LocalToWorld(0), duration).SetDelay(offset);
    }

    /// <summary>
    /// Slides out to the side opposite moveDirection and hides.
    /// </summary>
    public void Hide(int moveDirection, float duration, float offset)
    {
        DOTween.Kill(transform);
        if (duration <= 0)
        {
            XLocalPosition = -moveDirection * slideDistance;
            gameObject.SetActive(false);
            return;
        }
        transform.DOMove(LocalToWorld(-moveDirection * slideDistance), duration).OnComplete(() => gameObject.SetActive(false));
    }

    Vector3 LocalToWorld(float x)
    {
        Vector3 local = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        return transform.parent == null ? local : transform.parent.TransformPoint(local);
    }

    /// <summary>
    /// Fills the bars as stat / maximum for the current level.
    /// </summary>
    public void FreshData(ref Image speedSlot, float speedMax, ref Image handlingSlot, float handlingMax)
    {
        speedSlot.fillAmount = targetBoat.maxRigidbodyVelocity / speedMax;
        handlingSlot.fillAmount = targetBoat.RotationSpeed / handlingMax;
    }
}
