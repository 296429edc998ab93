/*
 * Keeps one lazily created shared object that holds the previous and current control type, so
 * callers can tell whether the control scheme differs.
 */
using UnityEngine;

public class ControlItem
{
	private static ControlItem singleton = null;
	public GameControlType pre_type;
	public GameControlType now_type;
	private ControlItem()
	{
	}	
	//取得單例控制訪問點
	public static ControlItem GetInstance()
	{
		if(singleton==null)
		{
			singleton=new ControlItem();
		}
		return singleton;
	}
	
	/// <summary>
	/// True only while now_type differs from pre_type; nothing in this class copies now_type into
	/// pre_type.
	/// </summary>
	public bool valueChanged()
	{
		if(now_type != pre_type)
		{			
			return true;
		}
		return false;
	}
}
