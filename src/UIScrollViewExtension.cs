using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills a UIScrollView (objScrollView) with units laid out on a grid: rows of columnSize cells
/// (addRowUnit, each row holding a ui_unit_row_container that builds its unit) or one line of
/// units (addUnitInHorizon). func_unit_init is told of every unit built.
/// </summary>
public class UIScrollViewExtension : MonoBehaviour
{
	public delegate void OnUnitInit( GameObject root, GameObject obj, int idx, int p_code );

	public GameObject		objScrollView;		//!< the UIScrollView the units go under
	public GameObject		pfRow;				//!< row prefab, with a ui_unit_row_container
	public GameObject		pfUnit;				//!< unit prefab

	public int				columnSize		= 1;
	public float			cellWidth		= 100f;
	public float			cellHeight		= 100f;

	public bool				mLoadFinish		= false;
	public float			mpreScrollValue	= -1f;	//!< scroll value last seen; -1 before any
	public OnUnitInit		func_unit_init	= null;

	List<GameObject>		mItems			= new List<GameObject>();

	/// <summary>
	/// Takes the cell size from the row prefab's widget, when it has one.
	/// </summary>
	public void SetUnitInfo()
	{
		if( null == pfRow )
			return;

		UIWidget w = pfRow.GetComponent<UIWidget>();
		if( null != w )
		{
			cellWidth = w.width;
			cellHeight = w.height;
		}
	}

	/// <summary>
	/// A row for unit p_index: cell (p_index % columnSize, p_index / columnSize). With p_b_reuse the
	/// row already made for that index is returned. Null without a scroll view or a row prefab.
	/// </summary>
	public GameObject addRowUnit( int p_index, int p_code = 0, bool p_b_reuse = false )
	{
		if( p_b_reuse && p_index < mItems.Count && null != mItems[ p_index ] )
			return mItems[ p_index ];

		if( null == objScrollView || null == pfRow )
			return null;

		int col = ( columnSize > 1 ) ? p_index % columnSize : 0;
		int row = ( columnSize > 1 ) ? p_index / columnSize : p_index;

		GameObject go = add_item( pfRow, new Vector3( col * cellWidth, -row * cellHeight, 0f ) );

		ui_unit_row_container rc = go.GetComponent<ui_unit_row_container>();
		if( null != rc )
		{
			rc._sve = this;
			rc._index = p_index;
		}
		return go;
	}

	/// <summary>
	/// Unit p_index on one horizontal line.
	/// </summary>
	public GameObject addUnitInHorizon( int p_index, int p_code )
	{
		if( null == objScrollView || null == pfUnit )
			return null;

		GameObject go = add_item( pfUnit, new Vector3( p_index * cellWidth, 0f, 0f ) );

		if( null != func_unit_init )
			func_unit_init( objScrollView, go, p_index, p_code );

		return go;
	}

	public void DeleteItemAll()
	{
		for( int i = 0; i < mItems.Count; i++ )
		{
			if( null != mItems[i] )
				Destroy( mItems[i] );
		}
		mItems.Clear();
	}

	GameObject add_item( GameObject p_prefab, Vector3 p_pos )
	{
		GameObject go = NGUITools.AddChild( objScrollView, p_prefab );
		go.transform.localPosition = p_pos;
		mItems.Add( go );
		return go;
	}
}
