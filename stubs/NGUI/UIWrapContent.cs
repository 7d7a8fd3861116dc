// Stand-in for NGUI's UIWrapContent: a few children reused as the rows of a longer vertical list.
// SortBasedOnScrollMovement puts them in order top to bottom, itemSize apart, and hands each row
// whose index (0, -1, -2 ... downward) lies in minIndex..maxIndex (any, when they are equal) to
// onInitializeItem.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	public void SortBasedOnScrollMovement()
	{
		List<Transform> rows = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			rows.Add(transform.GetChild(i));
		}
		// Highest first; a stable sort keeps the child order between equals.
		List<Transform> sorted = new List<Transform>();
		foreach (Transform row in rows)
		{
			int at = sorted.FindIndex(s => s.localPosition.y < row.localPosition.y);
			sorted.Insert(at < 0 ? sorted.Count : at, row);
		}
		for (int i = 0; i < sorted.Count; i++)
		{
			sorted[i].localPosition = new Vector3(0f, -i * itemSize, 0f);
			int realIndex = -i;
			if (null != onInitializeItem && (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex)))
			{
				onInitializeItem(sorted[i].gameObject, i, realIndex);
			}
		}
	}
}
