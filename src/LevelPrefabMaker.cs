using UnityEngine;
using DG.Tweening;

public class LevelPrefabMaker : MonoBehaviour
{
    public LevelPrefabMaker()
    { }

   public static string floderPath = "Assets/Resources/";

	// Use this for initialization
    void Awake()
    {
		// Loads and instantiates the "UI" prefab from Resources when this object wakes.
		Instantiate (Resources.Load ("UI"));

    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    

}
