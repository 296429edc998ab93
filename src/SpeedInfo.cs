using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speed display: the boat's velocity in km/h.
/// </summary>
public class SpeedInfo : MonoBehaviour
{
    public Text speedText;
    public float speedRatio = 3.6f;

    public void SetSpeed(float velocity)
    {
        speedText.text = Mathf.FloorToInt(velocity * speedRatio).ToString();
    }
}
