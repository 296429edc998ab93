using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free-mode time bonus: adds seconds to the round clock and shows them for a moment.
/// </summary>
public class TimeIncrease : MonoBehaviour
{
    private static TimeIncrease _instance;
    public Text increaseText;
    public UITween increaseTween;
    public float showKeepTime = 1f;

    public static TimeIncrease GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void Show(float seconds)
    {
        GameRunCtrl.GetSingle().gameTime += seconds;
        increaseText.text = "+" + seconds + "s";
        increaseTween.Show();
        CancelInvoke("HideIncrease");
        Invoke("HideIncrease", showKeepTime);
    }

    void HideIncrease()
    {
        increaseTween.Hide();
    }
}
