using UnityEngine;

/// <summary>
/// One row of a UIScrollViewExtension: it builds the row's unit from the scroll view's unit
/// prefab and hands it to the scroll view's func_unit_init.
/// </summary>
public class ui_unit_row_container : MonoBehaviour
{
	public UIScrollViewExtension	_sve	= null;
	public int						_index	= -1;
	public GameObject				_unit	= null;

	public void InitUnit( int p_code )
	{
		if( null == _sve || null == _sve.pfUnit )
			return;

		if( null != _unit )
			Destroy( _unit );

		_unit = NGUITools.AddChild( gameObject, _sve.pfUnit );

		if( null != _sve.func_unit_init )
			_sve.func_unit_init( gameObject, _unit, _index, p_code );
	}
}
