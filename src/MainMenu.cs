/*
 * Main-menu button handlers, each loading a scene by name through Loading. Only the level-select
 * handler passes LoadingType.Normal explicitly.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnGarage()
    {
        Loading.LoadScene("Garage");
    }

    public void OnLevelSelect()
    {
        Loading.LoadScene("levelselect", LoadingType.Normal);
    }

    public void OnFreeMode()
    {
        Loading.LoadScene("FreeMode");
    }

    public void OnStore()
    {
        Loading.LoadScene("Store");
    }

    public void OnSetting()
    {
        Loading.LoadScene("Setting");
    }

    public void OnBack()
    {
        Loading.LoadScene("gamecover");
    }
}
