using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a free-mode round: shows the round's score and offers it to the high-score table, where a
/// new record opens the SubmitMenu for the player's name.
/// </summary>
public class FreeModeWinMenu : MonoBehaviour
{
    public string tweenName;
    public HighScore winHighScore;
    public SubmitMenu submitMenu;
    public Text scoreText;
    public bool menuStateInShowState;

    public void Show()
    {
        menuStateInShowState = true;
        gameObject.SetActive(true);
        UITween.ShowTween(tweenName);
        int score = GameRunCtrl.GetSingle().circleTotalScore;
        scoreText.text = score.ToString();
        winHighScore.gameObject.SetActive(true);
        int rank = winHighScore.GetNewRecordRank(score);
        if (rank != -1)
        {
            submitMenu.gameObject.SetActive(true);
            submitMenu.Show(rank);
        }
    }

    public void Hide()
    {
        menuStateInShowState = false;
        UITween.HideTween(tweenName);
        winHighScore.gameObject.SetActive(false);
    }

    public void EndSubmit()
    {
        winHighScore.LoadNewReocrdCount();
    }
}
