using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start countdown: after the delay the traffic light counts down, then the controls are enabled.
/// While it runs the clock stops and the boat is held.
/// </summary>
public class GetReady : MonoBehaviour
{
    public bool inGetReady;
    public float trafficLightTime = 2f;
    public GameObject trafficLight;
    public Text countText;
    public float delayLeft;
    public float countLeft;

    public void InitTrafficLightShowDelay(float delay)
    {
        inGetReady = true;
        delayLeft = delay;
        countLeft = trafficLightTime;
        trafficLight.SetActive(false);
        // GameRunCtrl.Update releases the boat when the countdown ends.
        GameRunCtrl.GetSingle().ship.GetComponent<Rigidbody>().isKinematic = true;
    }

    void Update()
    {
        if (!inGetReady)
        {
            return;
        }
        if (delayLeft > 0)
        {
            delayLeft -= Time.deltaTime;
            return;
        }
        trafficLight.SetActive(true);
        countLeft -= Time.deltaTime;
        countText.text = Mathf.CeilToInt(Mathf.Max(countLeft, 0)).ToString();
        if (countLeft <= 0)
        {
            inGetReady = false;
            trafficLight.SetActive(false);
            GameRunCtrl.GetSingle().ToggleControlButtonEnable(true);
        }
    }
}
