/*
 * An inspection helper that survives scene loads and, from the context menu, collects loaded UI
 * Images that use a given sprite and lists every tk2dSprite. Start renames its GameObject to the
 * class name and marks it DontDestroyOnLoad, so the result lists survive scene changes. Both
 * searches use FindObjectsOfType, so objects on inactive GameObjects are not found.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageSpriteSearch : MonoBehaviour
{
    public string searchName;
    public Sprite searchTargetSprite;
    public List<Image> resultImages = new List<Image>();
    public List<tk2dSprite> result2dSprite = new List<tk2dSprite>();
    void Start()
    {
        gameObject.name = typeof(ImageSpriteSearch).ToString();
        SetDontDestroyOnLoad();
    }
    void Update()
    {
    }
    [ContextMenu("SearchImage")]
    public void SearchImage()
    {
        // An assigned sprite overwrites searchName with its own name, so an Image matches by that
        // sprite reference or by that name.
        if (searchTargetSprite != null)
        {
            searchName = searchTargetSprite.name;
        }
        // Earlier results are cleared, so each search reflects only the current scenes.
        resultImages.Clear();
        List<Image> images = GetImageList();
        for (int i = 0; i < images.Count; i++)
        {
            // Images with no sprite never match.
            if (images[i].sprite != null && (images[i].sprite == searchTargetSprite || images[i].sprite.name == searchName))
            {
                resultImages.Add(images[i]);
            }
        }
    }
    public List<Image> GetImageList()
    {
        List<Image> images = new List<Image>();
        images.AddRange(GameObject.FindObjectsOfType<Image>());
        return images;
    }

    [ContextMenu("SearchTk2dSpriteSprite")]
    public void SearchTk2dSpriteSprite()
    {
        // Unlike SearchImage, no filter is applied: every tk2dSprite found is listed, and the
        // count is logged.
        result2dSprite.Clear();
        List<tk2dSprite> sprites = Get2dSpriteList();
        Debug.Log("Count : " + sprites.Count);
        for (int i = 0; i < sprites.Count; i++)
        {
            result2dSprite.Add(sprites[i]);
        }
    }
    public List<tk2dSprite> Get2dSpriteList()
    {
        List<tk2dSprite> sprites = new List<tk2dSprite>();
        sprites.AddRange(GameObject.FindObjectsOfType<tk2dSprite>());
        return sprites;
    }
    [ContextMenu("SetDontDestroyOnLoad")]
    public void SetDontDestroyOnLoad()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

}
