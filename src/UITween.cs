using UnityEngine;

/// <summary>
/// A named show/hide animation of a UI element: Show scales it to showScale, Hide to hideScale; with
/// movePosition they also move it to showTargetPosition or hideTargetPosition. It runs on unscaled time, so
/// it plays while the game is paused. A flash tween hides again by itself as soon as it is shown.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public bool movePosition;
    public bool flash;
    public Vector3 showTargetPosition;
    public Vector3 hideTargetPosition;
    public Vector3 showScale = Vector3.one;
    public Vector3 hideScale = Vector3.zero;
    public float showTime = 0.3f;
    public float hideTime = 0.3f;
    public bool isShow;

    private Vector3 fromPosition;
    private Vector3 fromScale;
    private float duration;
    private float elapsed;
    private bool running;

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.Show();
            }
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.Hide();
            }
        }
    }

    public void Show()
    {
        isShow = true;
        Begin(showTime);
    }

    public void Hide()
    {
        isShow = false;
        Begin(hideTime);
    }

    /// <summary>
    /// Jumps to the shown state at once.
    /// </summary>
    public void SetShow()
    {
        isShow = true;
        Begin(0);
    }

    void Begin(float time)
    {
        fromPosition = transform.localPosition;
        fromScale = transform.localScale;
        duration = time;
        elapsed = 0;
        running = true;
        if (time <= 0)
        {
            Apply(1);
        }
    }

    void Update()
    {
        if (running)
        {
            elapsed += Time.unscaledDeltaTime;
            Apply(Mathf.Clamp01(elapsed / duration));
        }
    }

    void Apply(float t)
    {
        if (movePosition)
        {
            transform.localPosition = Vector3.Lerp(fromPosition, isShow ? showTargetPosition : hideTargetPosition, t);
        }
        transform.localScale = Vector3.Lerp(fromScale, isShow ? showScale : hideScale, t);
        if (t >= 1)
        {
            running = false;
            if (flash && isShow)
            {
                Hide();
            }
        }
    }
}
