/*
 * Lays out a row or column of menu buttons in one of two states, depending on whether ad removal
 * has been bought. Start registers the component with ZallalinSDKManager. Each state method first
 * shows or hides the remove-ads button, then places every element of buttonList from a start
 * position and an interval chosen for that state. Both state methods can also be run from the
 * inspector context menu.
 */
using UnityEngine;

public enum AjustType
{
    Horizontal,
    Vertical,
    HorizontalAndVertical
}
public class GameUImenuAdjust : RemoveAdUImenuAdjustMent 
{
    public MenuType menuType;
    public AjustType adjustType;
    public UITween moreGamesUItween;
    public GameObject removeAdsRectTransform;
	public bool ignoreElementSize;
	public GameUImenuAdjustElement[] buttonList;
	public Vector3 normalStateInterval;
	public Vector3 normalStartPosition;
	public Vector3 hasRemoveAdsStateInterval;
	public Vector3 hasRemoveAdsStartPosition;

    public override void Start()
    {
        ZallalinSDKManager.GetInstance().AddUIAdjustmenu(this);
    }
	[ContextMenu("SetNormalStateMenu")]
    public override void SetNormalStateMenu()
    {
        removeAdsRectTransform.gameObject.SetActive(true);
		SetPositions(normalStartPosition, normalStateInterval);
    }
	[ContextMenu("SetHasRemoveAdsStateMenu")]
    public override void SetHasRemoveAdsStateMenu()
    {
        removeAdsRectTransform.gameObject.SetActive(false);
		// While the remove-ads button is hidden, the more-games tween's shown x position is set to
		// 0.
		if(moreGamesUItween != null)
		{
			moreGamesUItween.showTargetPosition.x = 0;
		}
		SetPositions(hasRemoveAdsStartPosition, hasRemoveAdsStateInterval);
    }
	/// <summary>
	/// Puts buttonList[0] at startPosition, then places each later button relative to the previous
	/// one's local position. On each enabled axis the step is the interval plus, unless
	/// ignoreElementSize is set, half the sum of both sizes, signed by the interval's direction:
	/// sizes 100 and 60 with interval.x -10 give x = previous - 10 - 80. A disabled axis keeps
	/// startPosition's value, and z copies the previous button's z.
	/// </summary>
	private void SetPositions(Vector3 startPosition, Vector3 interval)
	{
		Vector3 temp = Vector3.zero;
        // With an empty list, no transform is touched.
        if (buttonList.Length > 0)
        {
            temp = startPosition;
			buttonList[0].transform.localPosition = temp;
            for (int i = 1; i < buttonList.Length; i++)
            {
                if (adjustType == AjustType.Horizontal || adjustType == AjustType.HorizontalAndVertical)
                {
                    temp.x = buttonList[i - 1].transform.localPosition.x + interval.x;
					if(!ignoreElementSize)
					{
						temp.x += ((buttonList[i - 1].size.x + buttonList[i].size.x) * 0.5f) * Mathf.Sign(interval.x);
					}
                }
                if (adjustType == AjustType.Vertical || adjustType == AjustType.HorizontalAndVertical)
                {
                    temp.y = buttonList[i - 1].transform.localPosition.y + interval.y;
					if(!ignoreElementSize)
					{
						temp.y += ((buttonList[i - 1].size.y + buttonList[i].size.y) * 0.5f) * Mathf.Sign(interval.y);
					}
                }
                temp.z = buttonList[i - 1].transform.localPosition.z;
                buttonList[i].transform.localPosition = temp;
            }
        }
	}
}
