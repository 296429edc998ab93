using UnityEngine;

public class CameraConfig : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        // Forces a 1.6 (16:10) aspect regardless of screen size.
        GetComponent<Camera>().aspect = 1.6f;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
