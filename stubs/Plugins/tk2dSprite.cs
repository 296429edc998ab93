// Stand-in for 2D Toolkit's tk2dSprite: SetSprite switches the name of the sprite it shows (no rendering).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public bool SetSprite(string name)
    {
        spriteName = name;
        return true;
    }
}
