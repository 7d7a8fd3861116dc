/*
 * Draws a line mesh from a source point toward a target point, with optional marker objects at
 * each end. It swaps between friend and enemy materials when the side changes. Callers feed
 * endpoints through line_a_to_b while dragging. Update then places, rotates and scales the line
 * each frame and tiles its texture by its length. request_finish instead keeps the line showing
 * for _t_hold seconds while it follows two GameObjects, then hides it.
 */
using UnityEngine;

public class obj_sel_line : MonoBehaviour
{
	private Transform _trans;
	public Material _mtl = null;
	public Material _mtl_friend;
	public Material _mtl_own_friend;
	public Material _mtl_target_friend;
	public Material _mtl_enemy;
	public Material _mtl_own_enemy;
	public Material _mtl_target_enemy;
	public Renderer _mrenderer = null;
	public Renderer _mdr_own = null;
	public Renderer _mdr_target = null;
	public GameObject _obj_own = null;
	public GameObject _obj_target = null;
	public GameObject _obj_line = null;
	public GameObject _obj_player = null;
	public GameObject _obj_player_hud;
	/// <summary>
	/// Set from the player's world y in Awake when _obj_player is assigned.
	/// </summary>
	public float _sel_height = 0.0f;
	public bool _b_enemy = false;
	bool _b_view = false;
	public bool _b_finish = false;
	private float _t_cur = 0.0f;
	Vector3 _v_source = Vector3.zero;
	Vector3 _v_target = Vector3.zero;
	Vector3 _v_scale = Vector3.one;
	public Vector2 _tex_scale = Vector2.one;
	public Vector2 _tex_scale_temp = Vector2.one;
	/// <summary>
	/// Distance trimmed from each end of the line so it does not overlap the endpoints.
	/// </summary>
	public float _margine = 2;
	/// <summary>
	/// Seconds the line stays visible after request_finish before it hides itself.
	/// </summary>
	public float _t_hold = 1;
	public GameObject _save_target;
	public GameObject _save_source = null;
	public bool _save_enemy = false;

	private float _t_check_drag_cur = 0.0f;
	public float _t_check_drag_hold = 1.0f;
	public bool _b_drag = false;
	void Awake()
	{
		_trans = gameObject.transform;
		// The base scale is cached so Update only has to overwrite z with the line length.
		_v_scale = _trans.localScale;
		if(_mrenderer != null && _mrenderer.materials.Length > 0)
		{
			_mtl = _mrenderer.materials[0];
			// Per-unit tiling; Update multiplies its x by the line length so the pattern repeats
			// instead of stretching.
			_tex_scale = _mtl.mainTextureScale;
		}
		if(_mdr_own != null && _mdr_own.materials.Length > 0)
		{
		}
		if(_mdr_target != null && _mdr_target.materials.Length > 0)
		{
		}
		if(null != _obj_player)
		{
			Vector3 v_pos = _obj_player.transform.position;
			_sel_height = v_pos.y;
		}
	}
	void Start () {
	}
	void Update ()
	{
		// Nothing moves while hidden; set_active(true) or request_finish turns the line on.
		if(_b_view == false)
		{
			return;
		}
		if(_b_finish == true)
		{
			_t_cur += Time.deltaTime;
			if(_t_cur > _t_hold)
			{
				_b_view = false;
				set_active(_b_view);
			}
			else
			{
				// Until the hold expires, the endpoints follow the saved objects each frame
				// without touching _b_drag.
				if(null != _save_source)
				{
					line_a_to_b_local(_save_source.transform.position,_save_target.transform.position,_save_enemy);
				}
			}
		}
		Vector3 v_dec = _v_target - _v_source;
		float dist = v_dec.magnitude;
		v_dec.Normalize();
		_trans.position = _v_source + v_dec*_margine;
		// Example: source (0,0,0), target (10,0,0) and margin 2 put the line at (2,0,0) with
		// length 10 - 4 = 6, so the z scale is 6 and the texture x tiling is 6 × _tex_scale.x.
		dist -= (v_dec*_margine).magnitude * 2;
		
		if(null != _mtl)
		{
			float scl_x = dist * _tex_scale.x;
			_tex_scale_temp = _tex_scale;
			_tex_scale_temp.x = scl_x;
			_mtl.mainTextureScale = _tex_scale_temp;
		}
		_v_scale.z = dist;
		// The line's local z axis points at the target, which is why the length goes into the z
		// scale.
		_trans.rotation = Quaternion.LookRotation(v_dec);
		_trans.localScale = _v_scale;
		if(null != _obj_own)
		{
			_obj_own.transform.position = _v_source;
		}
		if(null != _obj_target)
		{
			_obj_target.transform.position = _v_target;
		}
	}
	public void reset_finish()
	{
		_b_drag = false;
		_t_cur = 0.0f;
		_b_finish = false;
		_save_target = null;
		_save_source = null;
		_save_enemy = false;
	}
	void OnEnable()
	{
		_trans.position = _v_source;
	}
	void OnDisable()
	{
		_trans.localScale = _tex_scale;
	}
	/// <summary>
	/// Does the same endpoint and material update as line_a_to_b but leaves _b_drag alone; Update
	/// uses it while following the saved objects during the finish hold.
	/// </summary>
	void line_a_to_b_local(Vector3 p_v_pos, Vector3 p_v_target, bool p_enemy)
	{
		_v_source = p_v_pos;
		_v_target = p_v_target;
		
		bool b_mtl_change = false;
		if(_b_enemy != p_enemy)
		{
			b_mtl_change = true;
		}
		_b_enemy = p_enemy;
		
		// Materials are reassigned only when the side flips, so repeated calls with the same flag
		// do no renderer work.
		if(true == b_mtl_change)
		{
			if(_mrenderer != null && _mrenderer.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mrenderer.material = _mtl_enemy;
				}
				else
				{
					_mrenderer.material = _mtl_friend;
				}
				// Fetched again so that Update's texture tiling acts on the newly assigned
				// material rather than the old one.
				_mtl = _mrenderer.materials[0];
			}
			if(_mdr_own != null && _mdr_own.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mdr_own.material = _mtl_own_enemy;
				}
				else
				{
					_mdr_own.material = _mtl_own_friend;
				}
			}
			if(_mdr_target != null && _mdr_target.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mdr_target.material = _mtl_target_enemy;
				}
				else
				{
					_mdr_target.material = _mtl_target_friend;
				}
			}
		}
	}
	public void line_a_to_b(Vector3 p_v_pos, Vector3 p_v_target, bool p_enemy)
	{
		_v_source = p_v_pos;
		_v_target = p_v_target;
		Vector3 dec = _v_source - _v_target;
		float dist = dec.magnitude;
		// Endpoints closer than 0.1 count as no drag; reset_finish also clears this flag.
		if(dist < 0.1f)
		{
			_b_drag = false;
		}
		else
		{
			_b_drag = true;
		}

		bool b_mtl_change = false;
		if(_b_enemy != p_enemy)
		{
			b_mtl_change = true;
		}
		_b_enemy = p_enemy;
		
		if(true == b_mtl_change)
		{
			if(_mrenderer != null && _mrenderer.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mrenderer.material = _mtl_enemy;
				}
				else
				{
					_mrenderer.material = _mtl_friend;
				}
				_mtl = _mrenderer.materials[0];
			}
			if(_mdr_own != null && _mdr_own.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mdr_own.material = _mtl_own_enemy;
				}
				else
				{
					_mdr_own.material = _mtl_own_friend;
				}
			}
			if(_mdr_target != null && _mdr_target.materials.Length > 0)
			{
				if(_b_enemy == true)
				{
					_mdr_target.material = _mtl_target_enemy;
				}
				else
				{
					_mdr_target.material = _mtl_target_friend;
				}
			}
		}
	}	
	/// <summary>
	/// Shows the line and starts the hold timer. The saved objects are stored after set_active
	/// because its reset_finish would otherwise wipe them.
	/// </summary>
	public void request_finish(GameObject p_source,GameObject p_target, bool p_enemy)
	{
		set_active(true);
		_b_finish = true;
		_save_enemy = p_enemy;
		_save_source = p_source;
		_save_target = p_target;
	}
	public bool is_active()
	{
		return _b_view;
	}
	/// <summary>
	/// Every call resets the finish state first. Showing turns the markers on and moves them to the
	/// cached endpoints; hiding turns the markers and the line body off.
	/// </summary>
	public void set_active(bool p_val)
	{
		reset_finish();
		if(true == p_val)
		{
			if(null != _obj_own)
			{
				_obj_own.SetActive(true);
			}
			if(null != _obj_target)
			{
				_obj_target.SetActive(true);
			}
			if(null != _obj_line)
			{
				_obj_line.SetActive(true);
			}
			if(null != _obj_own)
			{
				_obj_own.transform.position = _v_source;
			}
			if(null != _obj_target)
			{
				_obj_target.transform.position = _v_target;
			}
			_trans.position = _v_source;
		}
		else
		{
			_trans.localScale = _tex_scale;
			if(null != _obj_own)
			{
				_obj_own.SetActive(false);
			}
			if(null != _obj_target)
			{
				_obj_target.SetActive(false);
			}
			if(null != _obj_line)
			{
				_obj_line.SetActive(false);
			}
		}
		_b_view = p_val;
	}
}
