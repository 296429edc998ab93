using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade level pips of the garage: one lit pip per level.
/// </summary>
public class levelContral : MonoBehaviour
{
    public Image[] levelImages = new Image[0];
    public Color onColor = Color.yellow;
    public Color offColor = Color.white;

    public void setStart()
    {
        for (int i = 0; i < levelImages.Length; i++)
        {
            levelImages[i].color = offColor;
        }
    }

    public void setLevel(int level)
    {
        for (int i = 0; i < levelImages.Length; i++)
        {
            levelImages[i].color = i < level ? onColor : offColor;
        }
    }
}
