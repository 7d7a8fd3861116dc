/*
 * set_object binds the terrain; either set_temp_material call then saves its template once and
 * puts a fresh clone in its place, the blending value tints that clone, and
 * roll_back_to_orig_material puts the saved template back and destroys the clone, so a later swap
 * saves anew.
 */
using UnityEngine;

/// <summary>
/// A Terrain's material template: swapped for a clone of a temporary material (keeping the
/// original's textures), darkened by the blending value, and given back by
/// roll_back_to_orig_material.
/// </summary>
public class HasMaterialObj_Terrain : HasMaterialObj
{
	private Terrain		_terrain	= null;
	private Material	_orig		= null;
	private Material	_temp		= null;
	/// <summary>
	/// Marks that a template has been saved, kept apart from _orig because the original template
	/// may itself be null.
	/// </summary>
	private bool		_b_swapped	= false;

	public override bool set_object(object p_object)
	{
		_terrain = p_object as Terrain;
		return null != _terrain;
	}

	public override void set_temp_material__char(Material p_default_material, Material p_temp_material)
	{
		set_temp((null != p_temp_material) ? p_temp_material : p_default_material);
	}

	public override void set_temp_material__map(Material p_default_material)
	{
		set_temp(p_default_material);
	}

	public override void set_temp_material_blending_value(float p_blending_value)
	{
		if (null != _temp)
		{
			_temp.color = Color.Lerp(Color.white, Color.black, p_blending_value);
		}
	}

	public override void roll_back_to_orig_material()
	{
		if (null == _terrain || false == _b_swapped)
		{
			return;
		}
		_terrain.materialTemplate = _orig;
		if (null != _temp)
		{
			Object.Destroy(_temp);
		}
		_temp = null;
		_b_swapped = false;
	}

	private void set_temp(Material p_material)
	{
		if (null == _terrain)
		{
			return;
		}
		// Only the first swap saves, so a second one never takes the clone for the original.
		if (false == _b_swapped)
		{
			_orig = _terrain.materialTemplate;
			_b_swapped = true;
		}
		Material src = (null != p_material) ? p_material : _orig;
		_temp = (null != src) ? instantiate_cloned_temp_material(src, _orig) : null;
		_terrain.materialTemplate = _temp;
	}
}
