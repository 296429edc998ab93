/*
 * The settings screen: three tab toggles each show their own panel, two toggles choose the control
 * type, and buttons go back to gamecover or open the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Setting : MonoBehaviour 
{
	public GameObject panelMusic;
    public GameObject panelControl;
    public GameObject panelHowToHelp;

    public Toggle btnMusic;
    public Toggle btnControl;
    public Toggle btnHowToHelp;

    public Toggle buttonControl;
	public Toggle tiltControl;

    void Awake()
    {
    }
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
	
	public void onBack()
	{
		Loading.LoadScene("gamecover");
	}
    public void onStore()
    {
        StoreControl.ShowStore();
    }
	/// <summary>
	/// Writes the chosen type to ControlItem's now_type and saves its int value under CtrlType.
	/// Button control wins if both toggles are on. If neither is on, nothing changes.
	/// </summary>
	void SwitchControlType() 
	{
		if(buttonControl.isOn == true)
		{
			ControlItem.GetInstance().now_type = GameControlType.ButtonControl;
			PlayerPrefs.SetInt("CtrlType", (int)GameControlType.ButtonControl);
		}
		else if(tiltControl.isOn == true)
		{
			ControlItem.GetInstance().now_type = GameControlType.TiltControl;
			PlayerPrefs.SetInt("CtrlType", (int)GameControlType.TiltControl);
		}
	}

    public void onButtonToggleValueChanged()
    {
        // Each panel's active state follows its own toggle, so every panel is updated on any
        // change.
        if (btnMusic.isOn)
        {
            panelMusic.SetActive(true);
        }
        else
        {
            panelMusic.SetActive(false);
        }

        if (btnControl.isOn)
        {
            panelControl.SetActive(true);
        }
        else
        {
            panelControl.SetActive(false);
        }

        if (btnHowToHelp.isOn)
        {
            panelHowToHelp.SetActive(true);
        }
        else
        {
            panelHowToHelp.SetActive(false);
        }
    }
	/// <summary>
	/// A public entry point for the private SwitchControlType.
	/// </summary>
	public void onToggelValueChanged()
	{
		SwitchControlType();		
	}
}
