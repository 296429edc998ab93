using UnityEngine;

/// <summary>
/// Paints a garage boat's renderers and remembers its colour; colour unlocks persist per boat under
/// PlayPrefKeys.bodyColorUnlockFlagArray and the current colour under bodyColorCurrentIndex.
/// </summary>
public class BoatPainter : MonoBehaviour
{
    public int boatIndex;
    public int currentColorIndex;
    public Color[] boatColors = new Color[0];
    public int[] boatColorsUnlockCost = new int[0];
    public Renderer[] renderers = new Renderer[0];

    void Awake()
    {
        currentColorIndex = PlayerPrefs.GetInt(PlayPrefKeys.bodyColorCurrentIndex + boatIndex, currentColorIndex);
        if (renderers.Length == 0)
        {
            renderers = GetComponentsInChildren<Renderer>(true);
        }
    }

    public void Paint(int colorIndex)
    {
        currentColorIndex = colorIndex;
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.color = boatColors[colorIndex];
        }
        PlayerPrefs.SetInt(PlayPrefKeys.bodyColorCurrentIndex + boatIndex, colorIndex);
    }

    /// <summary>
    /// Free colours (no cost) are always unlocked.
    /// </summary>
    public bool GetBoatColorUnlock(int colorIndex)
    {
        return boatColorsUnlockCost[colorIndex] <= 0 || PlayerPrefs.GetInt(UnlockKey(colorIndex), 0) == 1;
    }

    public void SetBoatColorUnlock(int colorIndex)
    {
        PlayerPrefs.SetInt(UnlockKey(colorIndex), 1);
    }

    string UnlockKey(int colorIndex)
    {
        return PlayPrefKeys.bodyColorUnlockFlagArray + boatIndex + ":" + colorIndex;
    }
}
