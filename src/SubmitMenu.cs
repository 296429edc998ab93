/*
 * A name-entry panel for saving a new high score. Show stores the record slot index, refills the
 * input with the saved default name and plays the show tween. OK with a non-empty name builds a
 * record from GameRunCtrl's circleTotalScore and writes it into submitHighScore at that slot. It
 * then saves the slot index and the name, hides the panel and tells the free-mode win menu that
 * submitting has ended. An empty name only pulses the input's scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class SubmitMenu : MonoBehaviour {
    public string tweenName;
    public float tweenTime = 1;
    public Transform rootTransform;
    public InputField playerNameTextMesh;
    Color inputColor;
    public Button okButton;
    public Vector3 showPosition;
    public Vector3 hidePosition;
    public int targetNewRecordIndex;
    public float scaleTweeenTime = 0.2f;
    public float textScaleTween = 1.1f;
    public float colorTwwenTime = 0.3f;
    public Image backdropMask;
    public Color InitColor;
    public Color tempColor;
    public int lenghtLimit;

    public HighScore submitHighScore;
    public void Start()
    {
        Init();
    }
    public void Init()
    {
        playerNameTextMesh.text = LoadDefaultPlayerName();
    }

    void Update()
    {

    }

    /// <summary>
    /// Init runs again here, so a name typed earlier but not submitted is replaced by the saved
    /// default.
    /// </summary>
    public void Show(int newRecordIndex)
    {
        targetNewRecordIndex = newRecordIndex;
        Init();
        UITween.ShowTween(tweenName);
    }
    public void Hide()
    {
        UITween.HideTween(tweenName);
    }
    /// <summary>
    /// Hide only starts the hide tween; deactivation happens here instead.
    /// </summary>
    public void EndHide()
    {
        gameObject.SetActive(false);
    }
    public void OnButtonClick(Button evt)
    {
        if(evt == okButton)
        {
            if(playerNameTextMesh.text.Length > 0)
            {
                HighScoreRecord tempRecord = submitHighScore.CreateCurrentNewRecord(playerNameTextMesh.text, GameRunCtrl.GetSingle().circleTotalScore);
                submitHighScore.FillNewHighScoreRecord(tempRecord, targetNewRecordIndex);
                HighScore.SaveNewRecordIndex(targetNewRecordIndex);
                SaveDefaultPlayerName(playerNameTextMesh.text);
                Hide();
                GameRunCtrl.GetSingle().freeModeWinMenu.EndSubmit();
            }
            else
            {
                // Scales from the current scale to textScaleTween times one and back, in two yoyo
                // loops of scaleTweeenTime each, about 0.4 in total with the defaults.
                HOTween.To(playerNameTextMesh.transform, scaleTweeenTime, new TweenParms().Prop("localScale", Vector3.one * textScaleTween).Loops(2,LoopType.YoyoInverse));
            }
        }
        else
        {

        }
    }
    /// <summary>
    /// Cuts the text to lenghtLimit characters; a negative limit turns the check off, and 0 empties
    /// the field. With a limit of 8, "LongPlayerName" becomes "LongPlay".
    /// </summary>
    public void CheckPlayerNameTextlength(InputField targetInputField)
    {
        if (lenghtLimit >= 0 && targetInputField.text.Length > lenghtLimit)
        {
            targetInputField.text = targetInputField.text.Substring(0, lenghtLimit);
        }
    }
    public string LoadDefaultPlayerName() 
    {
        // Falls back to "Player" when no name has been saved.
        return PlayerPrefs.GetString(PlayPrefKeys.defaultPlayerName, "Player");
    }
    public void SaveDefaultPlayerName(string playerName)
    {
        PlayerPrefs.SetString(PlayPrefKeys.defaultPlayerName, playerName);
    }
}
