using UnityEngine;

/// <summary>
/// The free-mode pause menu: stops the game's time and shows the high-score table.
/// </summary>
public class FreeModePauseMenu : MonoBehaviour
{
    public string tweenName;
    public HighScore winHighScore;
    public bool menuStateInShowState;

    public void Show()
    {
        menuStateInShowState = true;
        gameObject.SetActive(true);
        TimeManager.scale = 0;
        UITween.ShowTween(tweenName);
        winHighScore.gameObject.SetActive(true);
    }

    public void Hide()
    {
        menuStateInShowState = false;
        TimeManager.scale = 1;
        UITween.HideTween(tweenName);
        winHighScore.gameObject.SetActive(false);
    }
}
