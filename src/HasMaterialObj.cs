/*
 * Walks the child hierarchy of given GameObjects and wraps each active child that has a skinned
 * mesh renderer, mesh renderer or terrain in a subclass of HasMaterialObj. Callers can then swap
 * in temporary materials, blend them and restore the originals through one abstract interface.
 * get_has_material_obj_list clears the output list and feeds each root to the recursive inner
 * walker. The walker uses create_has_material_obj as its factory, which tags the type and hands
 * the component to set_object. instantiate_cloned_temp_material is the shared helper for building
 * a temporary material that carries the original's main texture.
 */
using System;
using System.Collections.Generic;


public abstract class HasMaterialObj
{
	//========================================
	//! enum
	public enum e_type
	{
		/// <summary>
		/// Each value selects one concrete subclass in create_has_material_obj, and _type records
		/// which one built the instance.
		/// </summary>
		_e_skinned_mesh_renderer = 0,
		_e_mesh_renderer,
		_e_terrain,
	};
	//========================================
	public e_type _type;
	//========================================
	///////////////////////
	public abstract bool set_object(object p_object);
	public abstract void set_temp_material__char(UnityEngine.Material p_default_material, UnityEngine.Material p_temp_material);
	public abstract void set_temp_material__map(UnityEngine.Material p_default_material);
	public abstract void set_temp_material_blending_value(float p_blending_value);
	public abstract void roll_back_to_orig_material();
	///////////////////////
	//========================================
	private static void get_has_material_obj_list__inner(UnityEngine.Transform p_current_transform, ref List<HasMaterialObj> p_list)
	{
		// Only the children of p_current_transform are visited, never the transform itself, so a
		// root passed in by get_has_material_obj_list contributes only through its descendants.
		for (int _i = p_current_transform.childCount, _count = 0; _count < _i; _count++)
		{
			UnityEngine.Transform _t_current_target_object = p_current_transform.GetChild(_count);
			
			//. 꺼져있는 것들은 내부적으로 하나씩 다 찍을필요가 없다.
			if(false == _t_current_target_object.gameObject.activeInHierarchy)
			{
				// An inactive child is skipped together with its whole subtree, because the
				// recursion below is never reached.
				continue;
			}
			
			// The three checks run in order and each success overwrites this variable, so an
			// object with several of these components yields one wrapper, with terrain winning
			// over mesh and mesh over skinned mesh.
			HasMaterialObj _has_material_obj = null;
			
			var _skinned_mesh_renderer = _t_current_target_object.gameObject.GetComponent<UnityEngine.SkinnedMeshRenderer>();
			if(null != _skinned_mesh_renderer)
			{
				_has_material_obj = create_has_material_obj(e_type._e_skinned_mesh_renderer, _skinned_mesh_renderer);
				if(null == _has_material_obj)
				{
					log_reporter.ReportError("failed to create has material obj.");
					// A failed creation also skips this child's descendants, not only the child.
					continue;
				}
			}
			
			var _mesh_renderer = _t_current_target_object.gameObject.GetComponent<UnityEngine.MeshRenderer>();
			if(null != _mesh_renderer)
			{
				_has_material_obj = create_has_material_obj(e_type._e_mesh_renderer, _mesh_renderer);
				if(null == _has_material_obj)
				{
					log_reporter.ReportError("failed to create has material obj.");
					continue;
				}
			}
			
			var _terrain = _t_current_target_object.gameObject.GetComponent<UnityEngine.Terrain>();
			if(null != _terrain)
			{
				_has_material_obj = create_has_material_obj(e_type._e_terrain, _terrain);
				if(null == _has_material_obj)
				{
					log_reporter.ReportError("failed to create has material obj.");
					continue;
				}
			}
			
			if(null != _has_material_obj)
			{
				p_list.Add(_has_material_obj);
			}
			
			// Recursion is depth-first, so a parent's wrapper always precedes its descendants'
			// wrappers in the list.
			if(0 < _t_current_target_object.childCount)
			{
				get_has_material_obj_list__inner(_t_current_target_object, ref p_list);
			}
		}
	}
	
	public static void get_has_material_obj_list_by_gameobject(UnityEngine.GameObject p_gameobject, ref List<HasMaterialObj> p_has_material_obj_list)
	{
		List<UnityEngine.GameObject> p_render_gameobject_list = new List<UnityEngine.GameObject>();
		p_render_gameobject_list.Add(p_gameobject);
		
		get_has_material_obj_list(ref p_render_gameobject_list, ref p_has_material_obj_list);
	}
	
	public static void get_has_material_obj_list(ref List<UnityEngine.GameObject> p_render_gameobject_list, ref List<HasMaterialObj> p_has_material_obj_list)
	{
		// The output is cleared even when the input is null or empty, so callers never see results
		// left over from an earlier call.
		p_has_material_obj_list.Clear();
		
		if(null == p_render_gameobject_list || p_render_gameobject_list.Count <= 0)
		{
			return;
		}
		
		foreach(UnityEngine.GameObject _nob_current_object in p_render_gameobject_list)
		{
			// Null entries are skipped, including destroyed Unity objects, which compare equal to
			// null.
			if(null == _nob_current_object)
			{
				continue;
			}
			
			get_has_material_obj_list__inner(_nob_current_object.transform, ref p_has_material_obj_list);
		}
	}
	
	/// <summary>
	/// Returns null only for an e_type value outside the three cases; the bool from set_object is
	/// not checked, so the wrapper is returned either way.
	/// </summary>
	public static HasMaterialObj create_has_material_obj(e_type p_type, object p_object)
	{
		HasMaterialObj _ho = null;
		switch(p_type)
		{
		case e_type._e_skinned_mesh_renderer:
			{
				var _sm = new HasMaterialObj_SkinnedMesh();
				_ho = _sm;
			}
			break;
			
		case e_type._e_mesh_renderer:
			{
				var _dm = new HasMaterialObj_Mesh();
				_ho = _dm;
			}
			break;
			
		case e_type._e_terrain:
			{
				var _terr = new HasMaterialObj_Terrain();
				_ho = _terr;
			}
			break;
		}
		
		if(null != _ho)
		{
			_ho._type = p_type;
			_ho.set_object(p_object);
		}
		
		return _ho;
	}
	
	//========================================
	// utility
	
	//. 클론 해야한다.
	protected static UnityEngine.Material instantiate_cloned_temp_material(UnityEngine.Material p_clone_material_to_copy, UnityEngine.Material p_orig_material)
	{
		// The clone takes every setting from p_clone_material_to_copy; with a null p_orig_material
		// it keeps the template's own textures.
		UnityEngine.Material _temp_material = UnityEngine.Object.Instantiate(p_clone_material_to_copy) as UnityEngine.Material;

		var _orig_material = p_orig_material;
		
		//. main texture
		if(null != _orig_material)
		{
			_temp_material.SetTexture("_MainTex", _orig_material.GetTexture("_MainTex"));
			
			//. specular texture
			if(_temp_material.HasProperty("_SpecTex"))
			{
				// This writes the original's _MainTex into _SpecTex, and only when the template's
				// shader exposes _SpecTex.
				_temp_material.SetTexture("_SpecTex", _orig_material.GetTexture("_MainTex"));				
			}
		}
		return _temp_material;
	}
}
