/*
 * Shows seconds as minutes plus seconds to one decimal; for example, 125.34 gives minutes 2,
 * remainder 5.34, and the text "2:05.3".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The clock display.
/// </summary>
public class TimeInfo : MonoBehaviour
{
    public Text timeText;

    public void FreshTime(float seconds)
    {
        int minutes = Mathf.FloorToInt(seconds / 60);
        timeText.text = minutes + ":" + (seconds - minutes * 60).ToString("00.0");
    }
}
