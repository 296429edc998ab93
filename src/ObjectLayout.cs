/*
 * Editor helper that collects children into a list, orders them by name or by sibling order, and
 * places them on a 3D grid. Each action runs from the component's context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectLayout : MonoBehaviour {

	public int horizontalEachCount = 5;
	public int verticalEachCount = 5;

	public Vector3 startOffset;

	public Vector3 interval;

	public List<GameObject> sortedObjectList = new List<GameObject>();

	/// <summary>
	/// Index i fills x first, then z, then y layers. With 5 by 5 counts, i = 27 gives column 27 % 5
	/// = 2, row (27 / 5) % 5 = 0 and layer 27 / 25 = 1.
	/// </summary>
	[ContextMenu("SortObjects")]
	void SortObjects()
	{
		for(int i = 0;i < sortedObjectList.Count;i++)
		{
			sortedObjectList[i].transform.localPosition = startOffset + Vector3.right * interval.x * (i % horizontalEachCount)
				+ Vector3.up * interval.y * (i / (horizontalEachCount * verticalEachCount))
				+ Vector3.forward * interval.z * ((i / horizontalEachCount) % verticalEachCount);
		}
	}

    [ContextMenu("GetSortedObjectList")]
    public void GetSortedObjectList()
    {
        sortedObjectList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            sortedObjectList.Add(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// After RemoveAt, i is stepped back so the element that moved into slot i is checked too.
    /// </summary>
    [ContextMenu("CheckListNull")]
    public void CheckListNull()
    {
        for (int i = 0; i < sortedObjectList.Count; i++)
        {
            if (sortedObjectList[i] == null)
            {
                sortedObjectList.RemoveAt(i);
                i--;
            }
        }
    }
    
    /// <summary>
    /// Null entries are removed first, because the comparer reads each name. Ordinal order compares
    /// character codes, so "Item10" sorts before "Item2".
    /// </summary>
    [ContextMenu("SortListByName")]
    public void SortListByName()
    {
        CheckListNull();

        sortedObjectList.Sort((a,b)=>
        {
            return string.CompareOrdinal(a.name,b.name);
        });

    }
    
    /// <summary>
    /// Sorting by sibling index puts the list back in hierarchy order.
    /// </summary>
    [ContextMenu("SortListByTransformIndex")]
    public void SortListByTransformIndex()
    {
        CheckListNull();

        sortedObjectList.Sort((a, b) =>
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });

    }
}
