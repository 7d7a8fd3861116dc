// Stand-in for NGUI's UIDragDropItem: an item picked up on the NGUI "OnDragStart" message and
// dropped on "OnDragEnd" onto UICamera.hoveredObject. Nothing follows a pointer here, so on
// release the item is back under the parent and at the place it was picked up from.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	bool mDragging;
	Transform mParent;
	Vector3 mPosition;

	void OnDragStart()
	{
		if (enabled && !mDragging)
		{
			OnDragDropStart();
		}
	}

	void OnDragEnd()
	{
		if (mDragging)
		{
			OnDragDropRelease(UICamera.hoveredObject);
		}
	}

	protected virtual void OnDragDropStart()
	{
		mDragging = true;
		mParent = transform.parent;
		mPosition = transform.localPosition;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mDragging = false;
		transform.parent = mParent;
		transform.localPosition = mPosition;
	}
}
