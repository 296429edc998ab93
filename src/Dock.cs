using UnityEngine;

/// <summary>
/// The in-app purchase dock of the win and pause menus; it shows once.
/// </summary>
public class Dock : MonoBehaviour
{
    public bool inShow;
    public string tweenName = "Dock";

    public void Show()
    {
        if (inShow)
        {
            return;
        }
        inShow = true;
        gameObject.SetActive(true);
        UITween.ShowTween(tweenName);
    }
}
