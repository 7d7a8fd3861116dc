using UnityEngine;

/// <summary>
/// A MeshRenderer's (or SkinnedMeshRenderer's) materials: swapped for clones of a temporary material (keeping each original's
/// textures), darkened by the blending value, and given back by roll_back_to_orig_material.
/// </summary>
public class HasMaterialObj_Mesh : HasMaterialObj
{
	private Renderer	_renderer	= null;
	private Material[]	_orig		= null;
	private Material[]	_temp		= null;

	public override bool set_object(object p_object)
	{
		_renderer = p_object as Renderer;
		return null != _renderer;
	}

	/// <summary>
	/// Clones p_temp_material, else p_default_material, else the original itself.
	/// </summary>
	public override void set_temp_material__char(Material p_default_material, Material p_temp_material)
	{
		set_temp((null != p_temp_material) ? p_temp_material : p_default_material);
	}

	public override void set_temp_material__map(Material p_default_material)
	{
		set_temp(p_default_material);
	}

	/// <summary>
	/// 0 leaves the temporary materials as they are, 1 turns them black.
	/// </summary>
	public override void set_temp_material_blending_value(float p_blending_value)
	{
		if (null == _temp)
		{
			return;
		}
		foreach (Material mat in _temp)
		{
			if (null != mat)
			{
				mat.color = Color.Lerp(Color.white, Color.black, p_blending_value);
			}
		}
	}

	public override void roll_back_to_orig_material()
	{
		if (null == _renderer || null == _orig)
		{
			return;
		}
		_renderer.sharedMaterials = _orig;
		foreach (Material mat in _temp)
		{
			if (null != mat)
			{
				Object.Destroy(mat);
			}
		}
		_orig = null;
		_temp = null;
	}

	private void set_temp(Material p_material)
	{
		if (null == _renderer)
		{
			return;
		}
		// A second swap keeps the originals saved by the first.
		if (null == _orig)
		{
			_orig = _renderer.sharedMaterials;
		}
		_temp = new Material[_orig.Length];
		for (int i = 0; i < _orig.Length; ++i)
		{
			Material src = (null != p_material) ? p_material : _orig[i];
			if (null != src)
			{
				_temp[i] = instantiate_cloned_temp_material(src, _orig[i]);
			}
		}
		_renderer.sharedMaterials = _temp;
	}
}
