using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu button that acts on its second tap: the first tap selects it (and clears the others).
/// </summary>
public class TwoStateButton : MonoBehaviour
{
    public bool isSelected;
    public Image image;
    public Color normalColor = Color.white;
    public Color selectedColor = Color.yellow;

    public void SetChoosed()
    {
        foreach (TwoStateButton button in FindObjectsOfType<TwoStateButton>())
        {
            button.SetSelected(button == this);
        }
    }

    void SetSelected(bool flag)
    {
        isSelected = flag;
        if (image != null)
        {
            image.color = flag ? selectedColor : normalColor;
        }
    }
}
