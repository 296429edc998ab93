/*
 * Marks a menu element and stores the size that GameUImenuAdjust uses to space it from its
 * neighbours.
 */
using UnityEngine;

public class GameUImenuAdjustElement : MonoBehaviour 
{
	public Vector3 size;
}
