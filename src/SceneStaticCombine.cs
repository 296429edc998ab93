using UnityEngine;

/// <summary>
/// Combines the static children under this object once at start.
/// </summary>
public class SceneStaticCombine : MonoBehaviour
{
    void Start()
    {
        StaticBatchingUtility.Combine(gameObject);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
