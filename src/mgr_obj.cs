/*
 * Creates, registers and removes the game's runtime objects from one persistent manager. Networked
 * controllers are kept by net id in _dic_net_obj, and client-side character containers are kept by
 * a generated cid in _dic_cid_obj. The synchronous creators look up a data_resource by id, load it
 * through mgr_resource, instantiate it and optionally reparent it under a given node. Asynchronous
 * requests are queued in _lst_pool_load. The process_load_async_info coroutine, started in Start,
 * finishes each completed load according to its e_res_type. Update runs a one-shot load of the
 * resource table and a timer list that switches objects on or off after a delay. Other code
 * reaches the instance through the static singleton assigned in Awake, so it is null until that
 * Awake has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class mgr_obj : MonoBehaviour {


	//==================

	public GameObject _root_game;

	// 预制物件
	public GameObject _pf_control; // obj_control 

	public bool _test_create_avatar;

	// 控制角色
	public obj_control _ctl_self;

	// 主机 编号
	public int _host_id;

	// 英雄 序号
	public int _hero_index;

	/// <summary>
	/// Assigned in Awake. If a second mgr_obj wakes, it overwrites this reference.
	/// </summary>
	static private mgr_obj m_singleton;

	// 替换材质
	public Material _mtl_alpha_diffuse; // 半透明材质
	public Material _mtl_wrap_ramp;

	public bool _b_change_mtl;

	public bool _b_skill_cool_time;

	//================================
	// 储存网络角色

	public Dictionary<int,obj_control> _dic_net_obj = new Dictionary<int, obj_control>();

	// 辅助物件
	public List<skill_info> _lst_skill = new List<skill_info>();
	/// <summary>
	/// Filled only by create_helper. clear_helper destroys the entries but leaves them in the list.
	/// </summary>
	public List<GameObject> _lst_helper = new List<GameObject>();


	public GameObject _root_enemy;


	// 分配 客户端 角色 id
	public gen_id _gen_cid = new gen_id();
	/// <summary>
	/// Keys are cids taken from _gen_cid. The removal paths hand the cid back to _gen_cid so it can
	/// be reused. Dictionary.Add throws on a duplicate key, so a cid must not be handed out again
	/// while it is still a key here.
	/// </summary>
	public Dictionary<int,obj_container> _dic_cid_obj = new Dictionary<int, obj_container>();
	// 删除列表
	public List<int> _lst_delet = new List<int>();

	//============
	public bool _b_load_table;


	//============
	// 注意响应消息 异步多次
	public int _ack_cmd = -1;

	public bool _b_use_card_deck;

	public List<int> _list_friend_index = new List<int>();
	public List<int> _list_skill_index = new List<int>();

	//-----------------------

	private	List<select_team_level_info> _lst_select_team_level_info_ = new List<select_team_level_info>();

	//===================
	// 异步加载队列

	public List<load_async_info> _lst_pool_load = new List<load_async_info>();
	/// <summary>
	/// Three-stage queue for the coroutine. New requests go into _lst_pool_load. Each frame they
	/// are moved into _lst_pool_load_copy, where they stay until complete. Finished ones are staged
	/// in _lst_del_pool_load so the copy list is not changed while it is being enumerated.
	/// </summary>
	public List<load_async_info> _lst_del_pool_load = new List<load_async_info>();
	//---
	public List<load_async_info> _lst_pool_load_copy = new List<load_async_info>();

	//=============

	public class select_team_level_info
	{
		/// <summary>
		/// Compared with == against the avatar id in Check_level. The first matching entry decides
		/// the result.
		/// </summary>
		public string _id;
		public int _level;

	}

	//====================
	// OBJ container

	//-----------------

	public List<obj_container> _lst_friend = new List<obj_container>();
	/// <summary>
	/// Both lists are rebuilt by build_lst_char. build_active_all_lst_char overwrites _lst_friend
	/// with every loaded, active container, whatever its friendship.
	/// </summary>
	public List<obj_container> _lst_enemy = new List<obj_container>();


	//-----

	public List<delay_act> _lst_delay_act = new List<delay_act>();
	/// <summary>
	/// Acts that fire during process_delay_act are staged here and removed after the loop, for the
	/// same enumeration reason as _lst_delet.
	/// </summary>
	public List<delay_act> _lst_del_delay_act = new List<delay_act>();

	//==============

	static public mgr_obj singleton
	{
		get
		{
			// Returns null until some mgr_obj has run Awake.
			return m_singleton;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		m_singleton = this;
		// Keeps this manager and its dictionaries alive across scene loads. Objects it references
		// that are not persistent themselves are still destroyed by a scene change and then
		// compare equal to null.
		GameObject.DontDestroyOnLoad( this );
	}

	void Start()
	{
		// Starts the endless loader loop once. Because it is started by its string name, it can be
		// stopped with StopCoroutine using the same string, or by disabling or destroying this
		// object.
		StartCoroutine( "process_load_async_info" );
	}

	
	// Update is called once per frame
	void Update () 
	{
		// The resource table is loaded before delay acts run, so anything those acts trigger in
		// the same frame already sees the table.
		load_table();
		process_delay_act();
	}

	// 辅助物件
	public void clear_helper()
	{
		// Destroyed helpers still in the list compare equal to null through Unity's overloaded ==,
		// so repeated calls skip them.
		foreach( GameObject _ in _lst_helper )
		{
			if( null != _ )
			{
				GameObject.DestroyObject( _ );
			}
		}
	}

	/// <returns>The object control.</returns>
	/// <param name="p_net_id">网络号.</param>
	/// <param name="p_v_pos">V position.</param>
	/// <param name="p_q_rot">Q rot.</param>
	/// <param name="p_parent">Parent.</param>
	public obj_control create_obj_control( int p_net_id,  Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Without a prefab, nothing is instantiated and nothing is registered.
		if( null == _pf_control )
		{
			return null;
		}

		// The object is first placed at the given world pose. With a parent, that pose is then
		// replaced by the parent's origin and identity rotation.
		GameObject _obj = GameObject.Instantiate( _pf_control, p_v_pos, p_q_rot ) as GameObject;

		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			// Assigning Transform.parent keeps the world scale by rewriting localScale. For
			// example, with a parent of scale 2 and a prefab of scale 1, localScale becomes 0.5.
			// Restoring the backup resets it to 1, so the child's world scale becomes 2.
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			Vector3 _lv_position 				= Vector3.zero;
			
			_tran_obj.localPosition 			= _lv_position;
			_tran_obj.localRotation 			= Quaternion.identity;
			_tran_obj.localScale				= _v_backup_scale;
		}

		if( null == _obj )
		{
			Debug.Log( "_obj == null" );
		}


		// add_net_obj keeps the first controller registered under an id. If p_net_id is already
		// taken, the new controller is still returned but is not stored, and its _net_id is not
		// set.
		obj_control _control = _obj.GetComponent<obj_control>();
		if( null == _control )
		{
			Debug.Log( "_control == null" );
		}

		// 储存
		add_net_obj( p_net_id, _control );

		return _control;
	}

	// 为了给活动 加载生成主页用的 角色
	public obj_control create_npc_obj_control( Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Same construction as create_obj_control, but the result is never added to _dic_net_obj.
		// clear_net_obj and remove_net_obj therefore leave it alone, and the caller must destroy
		// it.
		if( null == _pf_control )
		{
			return null;
		}
		
		GameObject _obj = GameObject.Instantiate( _pf_control, p_v_pos, p_q_rot ) as GameObject;
		
		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			Vector3 _lv_position 				= Vector3.zero;
			
			_tran_obj.localPosition 			= _lv_position;
			_tran_obj.localRotation 			= Quaternion.identity;
			_tran_obj.localScale				= _v_backup_scale;
		}
		
		if( null == _obj )
		{
			Debug.Log( "_obj == null" );
		}
		
		
		obj_control _control = _obj.GetComponent<obj_control>();
		if( null == _control )
		{
			Debug.Log( "_control == null" );
		}

		return _control;
	}


	// 创建辅助物件
	public GameObject create_helper( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		Debug.Log( string.Format( "create_object  {0}", p_res ) );

		// An unknown resource id returns null before anything is loaded.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}

		GameObject _obj = GameObject.Instantiate( mgr_resource.singleton.Load( _info._bundle_name, _info._name ), 
		                                         p_v_pos, 
		                                         p_q_rot ) as GameObject;
		
		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			// The world position is backed up before parenting and then reused as localPosition.
			// This turns p_v_pos into an offset from the parent. For example, with p_v_pos (1,0,0)
			// and a parent at (10,0,0), the object ends up at world (11,0,0).
			Vector3 _v_backup_pos				= _obj.transform.position;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			// Before parenting, localRotation equals p_q_rot, so after the reassignment p_q_rot
			// also acts relative to the parent.
			Quaternion _q_backup_rot			= _obj.transform.localRotation;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			_tran_obj.localPosition				= _v_backup_pos;
			_tran_obj.localRotation				= _q_backup_rot;
			_tran_obj.localScale				= _v_backup_scale;
		}


		if( null != _obj )
		{
			// Only objects recorded here are destroyed by clear_helper.
			_lst_helper.Add( _obj );
		}

		return _obj;
	}
	
	public GameObject create_effect( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent = null ) // Obsolete
	{
		// Synchronous path. The prefab is instantiated with no pose argument, so it starts with
		// the transform stored in the prefab.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
				
		// A failed load is logged with the bundle and asset names and returns null.
		UnityEngine.Object _obj_prefab = mgr_resource.singleton.Load( _info._bundle_name, _info._name );

		if( null == _obj_prefab )
		{
			Debug.Log( string.Format( "error create_effect _info  {0} {1}", _info._bundle_name, _info._name ) );
			return null;
		}

		GameObject _eff = GameObject.Instantiate( _obj_prefab ) as GameObject;
		if( null == _eff )
		{
			return null;
		}
		
		Transform _tran = _eff.transform;
		
		// 附加到某个节点
		if( null != p_parent )
		{
			// With a parent, p_v_pos and p_q_rot are ignored. The prefab's own position and
			// rotation become its offset and rotation relative to the parent.
			Vector3 _v_backup_pos				= _eff.transform.position;
			Vector3 _v_backup_scale 			= _eff.transform.localScale;
			Quaternion _q_backup_rot			= _eff.transform.localRotation;
			
			_tran.parent 						= p_parent.transform;	
			
			_tran.localPosition					= _v_backup_pos;
			_tran.localRotation					= _q_backup_rot;
			_tran.localScale					= _v_backup_scale;
			
		}
		else
		{
			// Without a parent, the requested world pose is applied directly.
			_tran.position						= p_v_pos;
			_tran.rotation						= p_q_rot;
		}
		
		return _eff;
	}

	
	public obj_item create_item( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		
		// Follows the same lookup, load, instantiate and reparent steps as create_helper, but
		// checks the loaded asset and the instance before using them.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
		
		UnityEngine.Object _o = mgr_resource.singleton.Load( _info._bundle_name, _info._name );
		if( null == _o )
		{
			return null;
		}
		
		// Each failure before instantiation returns null with nothing created.
		GameObject _obj = GameObject.Instantiate( _o, 
		                                          p_v_pos, 
		                                          p_q_rot ) as GameObject;
		
		if( null == _obj )
		{
			Debug.Log( string.Format( "-----------> create_item instantiate fail  {0} {1}", _info._bundle_name, _info._name ) );
			return null;
		}
		
		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			Vector3 _v_backup_pos				= _obj.transform.position;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			Quaternion _q_backup_rot			= _obj.transform.localRotation;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			_tran_obj.localPosition				= _v_backup_pos;
			_tran_obj.localRotation				= _q_backup_rot;
			_tran_obj.localScale				= _v_backup_scale;
		}
		
		
		if( null == _obj )
		{
			return null;
		}
		
		// The instance stays in the scene even if it has no obj_item, and the caller then receives
		// null.
		obj_item _item = _obj.GetComponent<obj_item>();
		
		return _item;

	}
	//==============================
	// 新建一个游戏物件 角色

	public obj_container create_object( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Shared builder behind create_char, create_char_enemy, create_container and
		// create_char_temp. It is the only creator here that assigns a cid.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}

		GameObject _obj = GameObject.Instantiate( 
		                                               mgr_resource.singleton.Load( _info._bundle_name, _info._name ), 
		                                               p_v_pos, 
		                                               p_q_rot ) as GameObject;

		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			// Position and rotation are restored as local values, as in create_helper. The scale
			// is left as the parent assignment computed it, which keeps the prefab's world scale.
			Vector3 _v_backup_pos				= _obj.transform.position;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			Quaternion _q_backup_rot			= _obj.transform.localRotation;

			_tran_obj.parent 					= p_parent.transform;	

			_tran_obj.localPosition				= _v_backup_pos;
			_tran_obj.localRotation				= _q_backup_rot;
		}


		if( null == _obj )
		{
			return null;
		}


		// A prefab without obj_container returns null and is not registered. The GameObject itself
		// remains.
		obj_container _container = _obj.GetComponent<obj_container>();
		if( null != _container )
		{
			// Each new container starts inactive and not a leader. Callers turn it on themselves.
			_container.set_active( false );
			_container.set_leader( false );

			// 使用新的分配办法
			add_obj_gen_cid( _container );
		}


		return _container;
	}

	public obj_avatar create_avatar( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Same placement rules as create_helper, but the result is not tracked in any list.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}

		GameObject _obj = GameObject.Instantiate( 
		                                         mgr_resource.singleton.Load( _info._bundle_name, _info._name ), 
		                                         p_v_pos, 
		                                         p_q_rot ) as GameObject;

		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			Vector3 _v_backup_pos				= _obj.transform.position;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			Quaternion _q_backup_rot			= _obj.transform.localRotation;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			_tran_obj.localPosition				= _v_backup_pos;
			_tran_obj.localRotation				= _q_backup_rot;
			_tran_obj.localScale				= _v_backup_scale;
		}

		if( null == _obj )
		{
			return null;
		}
		
		obj_avatar _avatar = _obj.GetComponent<obj_avatar>();
		
		return _avatar;
	}

	//==========
	// 创建“容器角色”之外的“game object” 角色可能附加到容器角色上

	public obj_buff create_buff( int p_res, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{

		// Instantiated without a pose. The attach point and rotation are applied afterwards.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}

		GameObject _obj = GameObject.Instantiate( 
		                                         mgr_resource.singleton.Load( _info._bundle_name, _info._name ) ) as GameObject;

		if( null == _obj )
		{
			return null;
		}


		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			Vector3 _v_backup_pos				= _obj.transform.localPosition;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			Quaternion _q_backup_rot			= _obj.transform.localRotation;
			
			// The world pose is set before parenting. Because assigning the parent keeps world
			// values, the buff stays exactly at the attach point, now following the parent. Scale
			// is left as the prefab's, unlike the Object overload of create_buff.
			_tran_obj.position					= p_v_pos;		// p_v_pos -> attach point
			_tran_obj.rotation					= p_q_rot;
			_tran_obj.parent 					= p_parent.transform;	
		}
		else
		{
			_obj.transform.rotation = p_q_rot;
			_obj.transform.position = p_v_pos;
		}

		obj_buff _buff = _obj.GetComponent<obj_buff>();

		return _buff;
	}

	// 返回自己的控制器
	public obj_control get_self_control()
	{
		return _ctl_self;
	}
	// 为了进入单机模式，设置自己的controller
	public void set_self_control( obj_control p_obj_control )
	{
		// Must be set before is_self_host, is_self or clear_net_obj are used, because those read
		// _ctl_self without a null check.
		_ctl_self			= p_obj_control;
	}

	//===============================
	// 【运行时相关性】查找节点
	public static GameObject find_child( GameObject p_root, string p_name )
	{
		// Depth-first pre-order search that also tests the root itself. It returns the first
		// object whose name matches exactly. p_root must be non-null.
		if( p_root.name == p_name )
		{
			return p_root;
		}

		GameObject _temp;

		foreach (Transform _tr in p_root.transform)
		{
			_temp = find_child(_tr.gameObject,p_name);
			// Relies on UnityEngine.Object's implicit bool conversion, which is false for null or
			// destroyed objects.
			if( _temp )
			{
				return _temp;
			}
		}

		return null;
	}



	//============================
	// 客户端专用
	public void add_obj_gen_cid( obj_container p_con )
	{
		// The fresh cid is stored on the character before get_cid() is read for the key.
		p_con._char._cid = _gen_cid.get_id();
		_dic_cid_obj.Add( p_con.get_cid(), p_con );
	}

	public obj_container get_obj_by_cid( int p_cid )
	{
		// Returns null both for an unknown cid and for a cid whose stored container is null.
		if( !_dic_cid_obj.ContainsKey( p_cid ) )
		{
			return null;
		}
		return _dic_cid_obj[ p_cid ];
	}

	public void remove_container_obj_by_cid( int p_cid, bool p_self )
	{
		// Removes the container but keeps the character in the inventory.
		remove_container_obj_by_cid__inner( p_cid, p_self, false );
	}

	public void remove_container_obj_with_inven_by_cid( int p_cid, bool p_self )
	{
		// Also removes the character from the current user's inventory.
		remove_container_obj_by_cid__inner( p_cid, p_self, true );
	}

	void remove_container_obj_by_cid__inner( int p_cid, bool p_self, bool p_remove_from_inven )
	{
		// An unknown cid is reported. No cid is returned to the generator, because none was taken
		// for it.
		if( !_dic_cid_obj.ContainsKey( p_cid ) )
		{
			log_reporter.ReportError( string.Format( "There is no container obj in obj manager. cid:{0}", p_cid ) );
			return;
		}

		obj_container _con = _dic_cid_obj[ p_cid ];
		if( null != _con )
		{
			// When p_self is false and the container belongs to the player, the method returns
			// early. The entry, the object and the cid are all kept.
			if( !p_self )
			{
				if( _con.is_self() )
				{
					return;
				}
			}

			_con.unload_avatar();
			// DestroyImmediate removes the GameObject before this call returns. The other removal
			// paths use DestroyObject, which defers removal to the end of the frame.
			GameObject.DestroyImmediate( _con.gameObject );
		}

		_dic_cid_obj.Remove( p_cid );

		if( p_remove_from_inven )
		{
			// The inventory owner is taken from obj_control.get_user_aid(), not passed in.
			string p_cur_avatar_db_id = obj_control.get_user_aid();
			mgr_inven.singleton.remove_char( p_cur_avatar_db_id, p_cid );
		}

		// 释放cid
		_gen_cid.return_id( p_cid );
	}

	/// <summary>
	/// Keeps null entries, containers with _skip_remove set, and, when b_check_self is true, the
	/// player's own containers. For example, with {1: self, 2: enemy, 3: _skip_remove} and
	/// b_check_self true, only container 2 is destroyed, its cid returned and key 2 removed.
	/// </summary>
	void clear_cid_obj__inner( bool b_check_self )
	{
		// Clears the scratch list left over from the previous call.
		_lst_delet.Clear();
		// 删除对象
		foreach( KeyValuePair< int, obj_container > _kv in _dic_cid_obj )
		{
			obj_container _con = _kv.Value;
			if( null != _con )
			{
				if( b_check_self )
				{
					if( _con.is_self() )
					{
						continue;
					}
				}

				// 有些角色会跳过删除
				if( _con._skip_remove ) continue;

				// 释放cid
				_gen_cid.return_id( _con.get_cid() );

				_con.unload_avatar();
				GameObject.DestroyObject( _con.gameObject );

				// 先列为删除对象
				_lst_delet.Add( _kv.Key );
			}
		}

		// 清除
		foreach( int _n in _lst_delet )
		{
			_dic_cid_obj.Remove( _n );
		}
	}

	// self 包括在内
	public void clear_cid_obj()
	{
		// Passes true, so the player's own containers stay registered along with null entries and
		// _skip_remove containers.
		clear_cid_obj__inner( true );
	}

	/// <summary>
	/// Releases the avatars only. The containers, their GameObjects and their cids all stay
	/// registered.
	/// </summary>
	public void unload_all_container()
	{
		// 删除对象
		foreach( KeyValuePair< int, obj_container > _kv in _dic_cid_obj )
		{
			obj_container _con = _kv.Value;
			if( null != _con )
			{
				_con.unload_avatar();
			}
		}
	}

	/// <summary>
	/// The entry and its cid are released in either branch. A later create_object may therefore
	/// reuse the cid while a flagged, not-yet-loaded container still exists.
	/// </summary>
	public void remove_self_obj_by_cid( int p_cid )
	{
		if( !_dic_cid_obj.ContainsKey( p_cid ) )
		{
			return;
		}
		
		obj_container _con = _dic_cid_obj[ p_cid ];
		
		if( null != _con )
		{
			// A container whose avatar has not finished loading is not destroyed here. It is only
			// marked with _b_self_destroy.
			if( !_con.is_loaded() )
			{
				Debug.Log( string.Format( "remove_self_obj_by_cid {0} ", _con.get_avatar_table_id()));

				_con._b_self_destroy = true;
			}
			else
			{
				_con.unload_avatar();
				GameObject.DestroyObject( _con.gameObject );
			}

		}
		_dic_cid_obj.Remove( p_cid );
		
		// 释放cid
		_gen_cid.return_id( p_cid );
	}

	/// <summary>
	/// Unregisters the container and frees its cid without unloading or destroying anything. The
	/// caller keeps ownership of the object.
	/// </summary>
	public void remove_obj_by_cid_no_del( int p_cid )
	{
		if( !_dic_cid_obj.ContainsKey( p_cid ) )
		{
			return;
		}
		
		obj_container _con = _dic_cid_obj[ p_cid ];

		_dic_cid_obj.Remove( p_cid );
		
		// 释放cid
		_gen_cid.return_id( p_cid );
	}

	public bool is_self_host()
	{
		// Compares the host id with the player's own net id. This requires _ctl_self to be set.
		return _host_id == _ctl_self._net_id;
	}

	// 是自己 
	public bool is_self( int p_net_id )
	{
		return _ctl_self._net_id == p_net_id;
	}

	public obj_container get_con_self_leader()
	{
		if( null == _ctl_self )
		{
			return null;
		}

		// Slot 0 of the player's controller is treated as the leader. This returns null when no
		// controller has been set.
		return _ctl_self.get_slot_container( 0 );
	}

	//=============
	public void request_load_net_obj_skin()
	{
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}
		}
	}

	//=============================
	// 更新所有网络角色信息
	public void request_setting_net_obj()
	{
		mgr_rule _mgr_rule = mgr_loader.singleton._mgr_rule;
		if( null == _mgr_rule )
		{
			return;
		}

		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}
		}
	}

	//============================
	// 清除 联机网络对象
	public void clear_net_obj()
	{
		// Every controller's container is destroyed. GameObjects are destroyed only for other
		// players' controllers.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}

			_c.destroy_container();

			if( _c._b_self )
			{
				continue;
			}

			GameObject.DestroyObject( _c.gameObject );
		}

		// The dictionary is emptied and the player's controller is re-added under its net id. The
		// player therefore always survives a clear, which requires _ctl_self to be non-null.
		_dic_net_obj.Clear();

		_dic_net_obj.Add( singleton._ctl_self._net_id, singleton._ctl_self );
	}

	// 清除 联机的 外形
	public void clear_net_obj_skin()
	{
		// Only other players' containers are destroyed. Their controllers stay registered, so they
		// can be given new containers.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}

			if( _c._b_self )
			{
				continue;
			}

			_c.destroy_container();
		}
	}

	// 添加
	public void add_net_obj( int p_net_id, obj_control p_control  )
	{
		// The first registration wins. Later calls with the same id neither replace the stored
		// controller nor write _net_id.
		if( _dic_net_obj.ContainsKey( p_net_id ) )
		{
			return;
		}

		// 赋值
		p_control._net_id = p_net_id;

		_dic_net_obj.Add( p_net_id, p_control );
	}
	// 删除
	public void remove_net_obj( int p_net_id )
	{
		// The controller and its GameObject are destroyed even if it is the player's own. Nothing
		// here protects the self entry.
		if( !_dic_net_obj.ContainsKey( p_net_id ) )
		{
			return;
		}

		obj_control _c = _dic_net_obj[ p_net_id ];
		if( null != _c )
		{
			_c.destroy_container();

			GameObject.DestroyObject( _c.gameObject );
		}

		_dic_net_obj.Remove( p_net_id );
	}

	// 获取 控制对象
	public obj_control get_obj_control( int p_net_id )
	{
		if( !_dic_net_obj.ContainsKey( p_net_id ) )
		{
			return null;
		}
		return _dic_net_obj[ p_net_id ];
	}

	// 更新房间
	public void reset_room( ui_panel_room p_pl_room )
	{
		// The local player's row is built with create_self_user and the shared room info. Every
		// other non-null controller gets a plain create_user row.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}

			if( _c._b_self )
			{
				p_pl_room.create_self_user( _c._net_id, mgr_gui.singleton._room_info );
			}
			else
			{
				p_pl_room.create_user( _c._net_id );
			}
		}
	}

	//============
	
	public void prepare_ack( int p_cmd )
	{
		// Arms every controller for p_cmd, then records p_cmd as the pending command.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}
			
			_c.prepare_ack( p_cmd );
		}

		_ack_cmd = p_cmd;
	}
	
	public void set_ack_value( int p_cmd, int p_net_id, bool p_val )
	{
		Debug.Log( string.Format( "set_ack_value {0}, {1}, {2}", p_cmd, _ack_cmd, p_net_id ) );
		
		// Acknowledgements from net ids that are not registered are dropped after the first log
		// line.
		obj_control _obj_control = get_obj_control( p_net_id );
		if( null == _obj_control )
		{
			return;
		}
		Debug.Log( string.Format( "set_ack_value get_obj_control {0}", p_net_id ) );
		
		_obj_control.set_ack_value( p_cmd, p_net_id, p_val );
	}
	
	// 是否完成ack
	public bool is_complete_ack( int p_cmd )
	{
		// Returns true only when every non-null controller reports p_cmd complete. An empty
		// dictionary counts as complete.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}
			
			if( !_c.is_complete_ack( p_cmd ) )
			{
				return false;
			}
		}
		
		// On success, each controller is armed again for the same command. This is the same step
		// as prepare_ack, except that _ack_cmd is not rewritten.
		foreach( obj_control _c in _dic_net_obj.Values )
		{
			if( null == _c )
			{
				continue;
			}
			
			_c.prepare_ack( p_cmd );
		}
		
		return true;
	}
	
	public obj_container find_obj_container_with_db_id( string p_db_id )
	{
		// A db id of "0" never matches. Otherwise the first container in enumeration order whose
		// avatar db id compares equal is returned.
		if( string.Compare( p_db_id, "0" ) == 0 )
		{
			return null;
		}
		
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( string.Compare( p_db_id, _con.get_avatar_db_id() ) == 0 )
			{
				return _con;
			}
		}
		
		return null;
	}
	
	public int get_holding_amount_of_avatar_with_table_id( int p_table_id )
	{
		// An invalid table id counts as zero without scanning.
		if( !Util.is_valid_table_id( p_table_id ) )
		{
			return 0;
		}
		
		int p_count = 0;
		
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( _con.get_avatar_table_id() == p_table_id )
			{
				++p_count;
			}
		}
		
		return p_count;
	}
	
	/// <summary>
	/// Returns the first match in dictionary enumeration order. With several containers of the same
	/// table id, which one comes back is not defined by this code.
	/// </summary>
	public obj_container find_obj_container_with_table_id( int p_table_id )
	{
		if( !Util.is_valid_table_id( p_table_id ) )
		{
			return null;
		}
		
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( _con.get_avatar_table_id() == p_table_id )
			{
				return _con;
			}
		}
		
		return null;
	}
	
	/// <returns>The object container with table identifier.</returns>
	/// <param name="p_table_id">P table identifier.</param>
	/// <param name="p_except_avatar_db_id">exception avatar database identifier.</param>
	public obj_container find_obj_container_with_table_id__except( int p_table_id, string p_except_avatar_db_id )
	{
		// Like find_obj_container_with_table_id, but skips containers whose avatar db id equals
		// p_except_avatar_db_id.
		if( !Util.is_valid_table_id( p_table_id ) )
		{
			return null;
		}
		
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( _con.get_avatar_table_id() == p_table_id &&
			    _con.get_avatar_db_id() != p_except_avatar_db_id )
			{
				return _con;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// obj_container를 생성합니다.
	/// </summary>
	/// <returns>The char.</returns>
	/// <param name="p_player">P player.</param>
	/// <param name="p_char">P char.</param>
	/// <param name="p_parent">P parent.</param>
	/// <param name="p_self">If set to <c>true</c> p self.</param>
	public obj_container create_char( 
	                                string p_player, 
	                                storage_char p_char, 
	                                GameObject p_parent,
	                                bool p_self )
	{
		// 创建obj_container
		info_avatar _info = p_char.get_data();
		// Returns before anything is instantiated when the stored character has no avatar data.
		if( null == _info )
		{
			return null;
		}
		
		obj_container _con = null;	// container 
		
		// Creating the container registers it in _dic_cid_obj before any character data is copied
		// in. A later failure in this method leaves it registered.
		_con = mgr_obj.singleton.create_object( _info.info_res_container, 
		                                       Vector3.zero, 
		                                       Quaternion.identity, 
		                                       p_parent );
		if( null == _con )
		{
			return null;
		}
		
		// 复制数属性据
		_con._char.copy( p_char );
		
		// 设置信息
		_con._char.set_info( p_char._id_avatar );
		
		//=============

		_con.build_stat_base();
		// Base stats are built before base skills are added, and both happen before the weapon is
		// changed.
		_con.add_all_base_skill();
		
		_con.set_load_next_ai_state( StateID.ai_waiting );


		// 改变武器

		info_item _info_weapon = _con._char.get_weapon();
		if( null != _info_weapon )
		{
			// char item
			storage_item _storage = new storage_item();
			// The weapon item gets a fresh id from the inventory's item id generator. The
			// storage_item is only wrapped in a char_item and equipped, not added to any inventory
			// here.
			_storage._id = mgr_inven.singleton._gen_id_item.get_id();
			_storage.set_item_table_id(  _info_weapon.info_id  );

			char_item _char_item = new char_item();
			_char_item.set_info(  _storage );

			_con.change_weapon( _char_item );
		}
		
		
		// Only the player's own characters are forced to friend. Other characters keep whatever
		// friendship the container already has.
		if( p_self )
		{
			_con.set_friend( e_friendship._e_friend );
		}
		
		_con.set_self( p_self );
		
		// 添加到容器中
		if( null != mgr_inven.singleton )
		{
			// In single-player mode, a missing inventory for p_player is created first. In other
			// modes, no inventory is created here before add_char.
			if( mgr_network.singleton._b_single && !mgr_inven.singleton._dic_inven.ContainsKey( p_player ) )
			{
				mgr_inven.singleton.create_inven( p_player );
			}

			mgr_inven.singleton.add_char( p_player, _con );
		}

		return _con;
	}
	/// <summary>
	/// ai状态改变。
	/// </summary>
	/// <param name="p_id">P identifier.</param>
	public void change_state_ai_self( StateID p_id )
	{
		// Switches the AI state of every container that belongs to the player.
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( _con.is_self() )
			{
				_con.change_state_ai( p_id );
			}
		}
	}
	
	//-------------
	// 异步接口
	//==================================
	
	public obj_container create_char( int p_id_avatar, GameObject p_parent )
	{
		// Builds a fresh storage_char from the avatar id alone. It then runs the same setup as the
		// other create_char overload, but sets no friendship or self flag and adds nothing to an
		// inventory.
		storage_char _storage_char = new storage_char();
		
		_storage_char.set_info( p_id_avatar );
		
		// 创建obj_container
		info_avatar _info_avatar = _storage_char.get_data();
		if( null == _info_avatar )
		{
			return null;
		}
		
		obj_container _con = null;	// container 
		
		_con = create_object( _info_avatar.info_res_container, 
		                                       Vector3.zero, 
		                                       Quaternion.identity, 
		                                       p_parent );
		if( null == _con )
		{
			return null;
		}
		
		// 复制数属性据
		_con._char.copy( _storage_char );
		
		// 设置信息
		_con._char.set_info( _storage_char._id_avatar );
		
		//=============
		
		_con.build_stat_base();
		_con.add_all_base_skill();
		
		_con.set_load_next_ai_state( StateID.ai_waiting );
		
		
		// 改变武器
		
		info_item _info_weapon = _con._char.get_weapon();
		if( null != _info_weapon )
		{
			// char item
			storage_item _storage = new storage_item();
			_storage._id = mgr_inven.singleton._gen_id_item.get_id();
			_storage.set_item_table_id(  _info_weapon.info_id  );
			
			char_item _char_item = new char_item();
			_char_item.set_info(  _storage );
			
			_con.change_weapon( _char_item );
		}
		
		
		return _con;
	}
	
	//===============
	// 创建对象容器
	public obj_container create_char_enemy( int p_id_avatar, GameObject p_parent )
	{	
		// 创建obj_container
		info_avatar _info = table_avatar.singleton.find_avatar( p_id_avatar );
		if( null == _info )
		{
			return null;
		}
		
		obj_container _con = null;	// container 
		
		_con = create_object( _info.info_res_container, 
		                                        Vector3.zero, 
		                                        Quaternion.identity, 
		                                        p_parent );
		if( null == _con )
		{
			return null;
		}
		
		// 不设置数据
		_con.set_load_next_ai_state( StateID.ai_waiting );
		
		return _con;
	}

	//=============
	// 创建 “avatar team”对象
	public obj_avatar_team create_avatar_team( int p_avatar_team_index )
	{
		// Plain constructor call. The team is not stored anywhere by this manager.
		obj_avatar_team _at = new obj_avatar_team( p_avatar_team_index );

		return _at;
	}

	//=============
	public void add_dungeon_team( string _ava_id, int _i_lv )
	{
		// Duplicate ids are appended. Check_level only ever sees the first entry for an id.
		select_team_level_info _temp = new select_team_level_info();
		_temp._id = _ava_id;
		_temp._level = _i_lv;
		_lst_select_team_level_info_.Add(_temp);
	}

	public void dungeon_team_clear()
	{
		_lst_select_team_level_info_.Clear ();
	}

	/// <summary>
	/// Returns true only when the id is listed with a different level. For example, with [("a",3)],
	/// Check_level("a",5) is true, while ("a",3) and ("b",1) are false.
	/// </summary>
	public bool Check_level( string _ava_id, int _i_lv )
	{
		bool _b = false;

		for (int i = 0; i < _lst_select_team_level_info_.Count; i++) 
		{
			if( _lst_select_team_level_info_[i]._id == _ava_id )
			{
				if( _lst_select_team_level_info_[i]._level != _i_lv )
				{
					return true;
				}

				return false;
			}
		}



		return _b;
	}

	//======================
	// 异步加载 接口

	// 加载
	public IEnumerator process_load_async_info()
	{
		while( true)
		{
			// Requests queued during this pass wait until the next frame, including any queued
			// from code called below. Incomplete entries stay in the copy list and are rechecked
			// every frame.
			_lst_pool_load_copy.AddRange( _lst_pool_load );
			_lst_pool_load.Clear();
			// 检查加载完成
			foreach( load_async_info _info in _lst_pool_load_copy )
			{
				// Completed entries with a null _obj are still dropped from the queue, without
				// instantiating anything.
				if( _info._b_complete )
				{
					// 加载完成
					if( null != _info._obj )
					{
						// Completed avatar and trigger loads are only removed from the queue here.
						// Nothing is instantiated for them.
						if( _info._type == e_res_type._avatar )
						{

						}
						else if( _info._type == e_res_type._effect )		// Obsolete
						{
														
							// 设置
							GameObject _eff = create_effect( _info._obj, 
							                                _info._scale, 
							                               _info._pos, 
							                               _info._rot, 
							                               _info._parent,
							                               _info._b_calc_scale );

							// For drop effects, the drop element is passed to obj_drop_item before
							// request_drop is called. The effect is added to mgr_quest's drop list
							// even when that component is missing.
							if( null != _eff &&
							   _info._b_drop_eff )
							{
								obj_drop_item _drop_item = _eff.GetComponent<obj_drop_item>();
								if( null != _drop_item )
								{
									_drop_item._drop_elem = _info._drop_elem;
									_drop_item.request_drop();
								}

								mgr_quest.singleton._lst_drop_eff.Add( _eff );
							}


						}
						else if( _info._type == e_res_type._trigger )
						{

							
						}
						else if( _info._type == e_res_type._buff )
						{
							// 设置
							obj_buff _buff = create_buff( _info._obj, 
							                                _info._scale, 
							                                _info._pos, 
							                                _info._rot, 
							                                _info._parent  );
							if( null != _buff )
							{
								// A buff with a buff_target is attached through that target.
								// Otherwise it is attached by buff id and caster. With no owner,
								// the buff object is created but attached to nothing.
								if( null != _info._buff )	// buf_target에서 생성된 buff
								{
									if( null != _info._owner )
									{
										_info._owner.add_buff_res_by_target( _info._buff, _buff );
									}
								}
								else		// skill에서 생성된 buff
								{
									if( null != _info._owner )
									{
										_info._owner.add_buff_res_by_id( _info._buff_id, _info._caster, _buff );
									}
								}

							}
						}
						else if( _info._type == e_res_type._eff_buff )
						{
							// Buff effects are created only while their parent still exists. A
							// destroyed parent compares equal to null, so such loads are
							// discarded.
							if( null != _info._parent )
							{
								create_effect( _info._obj, 
								                                       _info._scale, 
								                                       _info._pos, 
								                                       _info._rot, 
								                                       _info._parent,
								                                       _info._b_calc_scale );
							}
						}


					}

					// 리스트에서 제외
					_lst_del_pool_load.Add( _info );

				}
			}

			// 여러지기 완성하면 
			foreach( load_async_info _info in _lst_del_pool_load )
			{
				// Removal happens after the scan, so the copy list is not changed while it is
				// being enumerated.
				if( null != _info )
				{
					remove_load_async_info( _info );
				}
			}
			
			_lst_del_pool_load.Clear();
			
			// Yielding 0 resumes the loop on the next frame.
			yield return 0;
		}
	}

	public load_async_info load_async_res( e_res_type p_type, int p_res, Vector3 p_v_scale,
	                                       Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent = null )
	{
		// Returns null before anything is queued when the resource id is unknown.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
		
		// The record is created unstarted. Its placement fields are filled and it is queued before
		// loading starts, so a load that completes immediately still carries everything the
		// coroutine needs.
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
											_info._bundle_name,
										  	_info._name,
												null );
		if( null == _async_info )
		{
			return null;
		}
				
		_async_info._idx_res 				= p_res;
		_async_info._type 					= p_type;
		_async_info._scale 					= p_v_scale;
		_async_info._pos 					= p_v_pos;
		_async_info._rot 					= p_q_rot;
		_async_info._parent 				= p_parent;
		// True makes create_effect apply _scale as localScale once the load completes.
		_async_info._b_calc_scale 			= true;

		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );
		
		return _async_info;
	}
	
	public load_async_info load_async_res( e_res_type p_type, int p_res, 
	                                       Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			_info._name,
			null );
		if( null == _async_info )
		{
			return null;
		}
		
		_async_info._idx_res 				= p_res;
		_async_info._type 					= p_type;
		// This overload has no scale argument. It stores Vector3.one and turns scaling off, so
		// effects keep the prefab's scale.
		_async_info._scale 					= Vector3.one;
		_async_info._pos 					= p_v_pos;
		_async_info._rot 					= p_q_rot;
		_async_info._parent 				= p_parent;
		_async_info._b_calc_scale			= false;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );
		
		return _async_info;
	}

	public load_async_info load_async_buff_res( ZENVOVIA.buff_target p_target, obj_container p_con, Vector3 p_v_scale,
	                                       Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// The resource id comes from the buff table, not from the caller.
		info_buff _info_buff = table_buff.singleton.find_buff( p_target._buff );
		if( null == _info_buff )
		{
			Debug.Log( string.Format( "---------> add_buff: failed: [{0} buff is not found", p_target._buff ) );

			return null;
		}

		data_resource _info = table_resource.singleton.find_info( _info_buff.info_res );
		if( null == _info )
		{
			return null;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			_info._name,
			null );
		if( null == _async_info )
		{
			return null;
		}
		
		_async_info._idx_res 				= _info_buff.info_res;
		_async_info._type 					= e_res_type._buff;
		_async_info._scale 					= p_v_scale;
		_async_info._pos 					= p_v_pos;
		_async_info._rot 					= p_q_rot;
		_async_info._parent 				= p_parent;
		_async_info._owner 					= p_con;
		// Setting _buff routes the finished load to add_buff_res_by_target on p_con. The Object
		// overload of create_buff applies _scale whatever _b_calc_scale says.
		_async_info._buff 					= p_target;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );
		
		return _async_info;
	}

	public load_async_info load_async_buff_res( int p_buff_id, obj_container p_caster, obj_container p_con, Vector3 p_v_scale,
	                                           Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		info_buff _info_buff = table_buff.singleton.find_buff( p_buff_id );
		if( null == _info_buff )
		{
			// p_con is read for the log line, so it must be non-null even when the buff id is
			// unknown.
			Debug.Log( string.Format( "[{0}] ---------> add_buff : {1} buff is not found.", p_con.get_avatar_table_id(), p_buff_id ) );

			return null;
		}
		
		data_resource _info = table_resource.singleton.find_info( _info_buff.info_res );
		if( null == _info )
		{
			return null;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			_info._name,
			null );
		if( null == _async_info )
		{
			return null;
		}
		
		_async_info._idx_res 				= _info_buff.info_res;
		_async_info._type 					= e_res_type._buff;
		_async_info._scale 					= p_v_scale;
		_async_info._pos 					= p_v_pos;
		_async_info._rot 					= p_q_rot;
		_async_info._parent 				= p_parent;
		_async_info._owner 					= p_con;
		_async_info._buff_id 				= p_buff_id;
		// With _buff left unset, the finished buff is attached with add_buff_res_by_id using this
		// id and caster.
		_async_info._caster 				= p_caster;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );
		
		return _async_info;
	}

	//============
	// 加载
	// 直接返回资源
	public load_async_info load_async_res( string p_bundle, string p_name )
	{		
		// Uses load_async, the call that does not carry the no_start suffix, and does not add the
		// record to _lst_pool_load. The coroutine never sees it, so the caller must check the
		// returned record itself.
		load_async_info _async_info = mgr_resource.singleton.load_async( 
		                                                                p_bundle,
		                                                                p_name,
		                                                                null );
		if( null != _async_info )
		{
		}
		
		return _async_info;
	}

	//===========
	// 通过 资源表 加载
	public load_async_info load_async_res( int p_res )
	{
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async( 
		                                                                _info._bundle_name,
		                                                                _info._name,
		                                                                null );
		if( null != _async_info )
		{
			// Same direct load as the string overload, with the resource id also recorded on the
			// result.
			_async_info._idx_res = p_res;
		}
		
		return _async_info;
	}

	//===============================
	// 掉落
	public load_async_info load_async_res_drop_eff( e_res_type p_type, drop_elem p_elem,
	                                               Vector3 p_v_scale,
	                                               Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent = null )
	{
		// A null drop element is rejected before any lookup.
		if( null == p_elem )
		{
			return null;
		}
		
		data_resource _info = table_resource.singleton.find_info( p_elem._idx_res );
		if( null == _info )
		{
			return null;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			_info._name,
			null );
		if( null == _async_info )
		{
			return null;
		}
		
		_async_info._idx_res 				= p_elem._idx_res;
		_async_info._type 					= p_type;
		_async_info._scale 					= p_v_scale;
		_async_info._pos 					= p_v_pos;
		_async_info._rot 					= p_q_rot;
		_async_info._parent 				= p_parent;
		_async_info._b_calc_scale 			= true;
		// _b_drop_eff and _drop_elem make the coroutine hand the element to obj_drop_item and
		// register the effect with mgr_quest.
		_async_info._b_drop_eff 			= true;
		_async_info._drop_elem 				= p_elem;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );
		
		return _async_info;
	}	
	//===============
	// 删除
	public void remove_async_res( load_async_info p_info )
	{
		// Delegates to mgr_resource. This manager's own queue lists are not touched.
		mgr_resource.singleton.remove_load_async_info( p_info );
	}
	
	//===============
	// 添加
	public void add_load_async_info( load_async_info p_info )
	{
		_lst_pool_load.Add( p_info );
	}
	//===============
	// 消除
	public void remove_load_async_info( load_async_info p_info )
	{
		// 加载完成 处理后 消除
		_lst_pool_load_copy.Remove( p_info );
	}
	
	//==============================
	// 新建一个游戏物件
	// OBJ
	public obj_avatar create_avatar( UnityEngine.Object p_obj, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Same placement as create_helper, but instantiates an already loaded object instead of
		// looking it up by resource id.
		GameObject _obj = GameObject.Instantiate( p_obj, 
		                                                 p_v_pos, 
		                                                 p_q_rot ) as GameObject;
		
		// 附加到某个节点
		if( null != p_parent )
		{
			Transform _tran_obj 				= _obj.transform;
			Vector3 _v_backup_pos				= _obj.transform.position;
			Vector3 _v_backup_scale 			= _obj.transform.localScale;
			Quaternion _q_backup_rot			= _obj.transform.localRotation;
			
			_tran_obj.parent 					= p_parent.transform;	
			
			_tran_obj.localPosition				= _v_backup_pos;
			_tran_obj.localRotation				= _q_backup_rot;
			_tran_obj.localScale				= _v_backup_scale;
		}
		
		
		if( null == _obj )
		{
			return null;
		}
		
		obj_avatar _avatar = _obj.GetComponent<obj_avatar>();
		
		return _avatar;
	}
	// Effect
	public GameObject create_effect( UnityEngine.Object p_obj, Vector3 p_v_scale, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent, bool p_b_scale )
	{				
		// Placement matches the resource-id overload of create_effect. Without a parent, p_v_pos
		// and p_q_rot set the world pose, and with a parent the prefab's own pose becomes local.
		GameObject _eff = GameObject.Instantiate( p_obj ) as GameObject;
		if( null == _eff )
		{
			return null;
		}
		
		Transform _tran 					= _eff.transform;
		
		// 附加到某个节点
		if( null != p_parent )
		{
			Vector3 _v_backup_pos			= _eff.transform.position;
			Vector3 _v_backup_scale 		= _eff.transform.localScale;
			Quaternion _q_backup_rot		= _eff.transform.localRotation;
			
			_tran.parent 					= p_parent.transform;	
			
			_tran.localPosition				= _v_backup_pos;
			_tran.localRotation				= _q_backup_rot;
			_tran.localScale				= _v_backup_scale;
			
		}
		else
		{
			_tran.position					= p_v_pos;
			_tran.rotation					= p_q_rot;
		}
		
		// The scale is applied after parenting, so it is relative to the parent. For example, a
		// parent of scale 2 with p_v_scale (0.5,0.5,0.5) gives a world scale of 1.
		if( p_b_scale )
		{
			_tran.localScale					= p_v_scale;
		}
		
		return _eff;
	}
	//===========
	// BUF

	
	//===========
	public obj_buff create_buff( UnityEngine.Object p_obj, Vector3 p_v_scale, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{	
		
		GameObject _buff_eff = GameObject.Instantiate( p_obj ) as GameObject;
		
		if( null == _buff_eff )
		{
			return null;
		}
		
		
		if( null != p_parent )
		{
			Transform _tran_buff 				= _buff_eff.transform;
			Vector3 _v_backup_pos				= _buff_eff.transform.localPosition;
			Vector3 _v_backup_scale 			= _buff_eff.transform.localScale;
			Quaternion _q_backup_rot			= _buff_eff.transform.localRotation;
			
			// As in the resource-id overload, the world pose is set before parenting, so the buff
			// keeps the attach point under its parent.
			_tran_buff.position					= p_v_pos;		// p_v_pos -> attach point
			_tran_buff.rotation					= p_q_rot;
			_tran_buff.parent 					= p_parent.transform;	
		}
		else
		{
			_buff_eff.transform.rotation = p_q_rot;
			_buff_eff.transform.position = p_v_pos;
		}
		
		// Scale is always overwritten here, after parenting, so it is relative to the parent when
		// one is given.
		_buff_eff.transform.localScale = p_v_scale;
		
		obj_buff _avatar = _buff_eff.GetComponent<obj_buff>();
		
		return _avatar;
	}

	//=======================
	// UI
	// load texture atlas

	public bool load_ui_atlas( int p_res, query_async_load p_callback )
	{
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( _info == null )
		{
			log_reporter.ReportError( "failed to find resource. resource id = " + p_res );
			return false;
		}
		
		//// 이미 로딩된 리소스면 complete 함수를 바로 실행시켜주고 로딩 리스트에 추가하지 않음.
		UnityEngine.Object _loaded_res = mgr_resource.singleton.get_loaded_res( _info._bundle_name, _info._name );
		// An atlas that is already loaded is handed to the callback synchronously. In that case
		// nothing is queued and the method returns true.
		if( null != _loaded_res )
		{
			if( null != p_callback )
			{
				p_callback( _loaded_res );
			}
			
			return true;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			_info._name,
			p_callback );
		
		if( null == _async_info )
		{
			log_reporter.ReportError( "failed to find resource. _info._bundle_name = " + _info._bundle_name + ", info._name = " + _info._name );
			return false;
		}
		
		// The requested type is set to UIAtlas. The queued record matches no e_res_type branch in
		// the coroutine, which only drops it from the queue once it completes.
		_async_info._type_obj 			= typeof( UIAtlas );
		_async_info._idx_res			= p_res;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );


		return true;
	}
	
	// lu
	public bool load_ui_atlas_lu( int p_res, query_async_load p_callback )
	{
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return false;
		}
		
		// Asks for a sibling asset in the same bundle with "_lu" appended to the table name. For
		// example, a table name of "hero" becomes "hero_lu".
		string p_name = string.Format( "{0}_lu",  _info._name );
		
		//// 이미 로딩된 리소스면 complete 함수를 바로 실행시켜주고 로딩 리스트에 추가하지 않음.
		UnityEngine.Object _loaded_res = mgr_resource.singleton.get_loaded_res( _info._bundle_name, p_name );
		if( null != _loaded_res )
		{
			if( null != p_callback )
			{
				p_callback( _loaded_res );
			}
			
			return true;
		}
		
		load_async_info _async_info = mgr_resource.singleton.load_async_no_start(
			_info._bundle_name,
			p_name,
			p_callback );
		
		if( null == _async_info )
		{
			// Unlike load_ui_atlas, this variant reports nothing when the record cannot be
			// created.
			return false;
		}
		
		_async_info._type_obj 			= typeof( UIAtlas );
		_async_info._idx_res			= p_res;
		
		add_load_async_info( _async_info );
		
		mgr_resource.singleton.start_load_async_info( _async_info );

		return true;
	}

	//==============

	public void view_hud_char_info( bool p_b_val )
	{
		// Forwards the HUD visibility to every registered container.
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}

			_con.view_hud_char_info( p_b_val );
		}
	}

	public void active_char_ui_info( bool p_b_val )
	{
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			_con.active_ui_info( p_b_val );
		}
	}

	public void view_main_char_info_3d( bool p_b_val )
	{
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			_con.view_main_char_info_3d( p_b_val );
		}
	}
	
	public bool is_view_char_info_3d()
	{
		// Only the first non-null container in enumeration order is asked. An empty dictionary
		// gives false.
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			return _con.is_view_char_info_3d();
		}
		
		return false;
	}

	//=============================
	
	public void calc_exp_self_avatar( bool p_check_lv_up )
	{
		// Recalculates the level of every container belonging to the player.
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			if( !_con.is_self() )
			{
				continue;
			}

			_con.calc_level( p_check_lv_up );
		}
	}

	/// <summary>
	/// The same amount of experience is added to each of the player's containers, not split among
	/// them.
	/// </summary>
	public void calc_exp_self_avatar( int p_exp )
	{
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			if( !_con.is_self() )
			{
				continue;
			}

			_con.calc_level__with_add_exp( p_exp );
		}
	}

	/// <summary>
	/// Only the UI character info is refreshed for the player's containers. No level values are
	/// changed here.
	/// </summary>
	public void level_up_self_avatar()
	{
		foreach( obj_container _con in _dic_cid_obj.Values )
		{
			if( null == _con )
			{
				continue;
			}
			
			if( !_con.is_self() )
			{
				continue;
			}
			
			_con.reset_ui_char_info();
		}
	}


	//==============================

	public obj_container create_char_temp( int p_id, int p_layer, GameObject p_parent )
	{
		obj_container _con = null;	// container
		
		// The container is parented under the current db_scene when one exists, otherwise it is
		// left at the root.
		db_scene _db_scene = mgr_loader.singleton._db_scene;
		if( null != _db_scene )
		{
			_con = singleton.create_char_enemy( p_id, _db_scene.gameObject );
		}
		else
		{
			_con = singleton.create_char_enemy( p_id, null );
		}
	
		if( null == _con )
		{
			return null;
		}
		
		// The layer is set before the container is moved to the gacha position and before its
		// avatar starts loading.
		_con.set_change_avatar_layer( p_layer );

		// 스테이지를 뽑기로 강제로 변경함.
		if( null != mgr_loader.singleton )
		{
			db_scene _scene = mgr_loader.singleton._db_scene;
			if( null != _scene )
			{
				Transform _tf = _scene.get_gachar_pos();
				_con.set_tf( _tf );
			}
		}

		if( null != _con )
		{
			// 하기 다섯줄은 db의 정보를 클라이언트 정보로 복사하는거지.
			_con._char.set_info( p_id );
			
			_con.active_ui_info(false);

			// content 생성
		StartCoroutine( _con.load_avatar() );
			
			//==============
			info_item _info_weapon = _con._char.get_weapon();
			if( null != _info_weapon )
			{
				// char item
				storage_item _storage = new storage_item();
				_storage._id = mgr_inven.singleton._gen_id_item.get_id();
				_storage.set_item_table_id(  _info_weapon.info_id  );
				
				char_item _char_item = new char_item();
				_char_item.set_info(  _storage );
				
				_con.change_weapon( _char_item );
			}
		}

		return _con;
	}
	
	//==========
	public void set_layer_recursively( GameObject obj, int newLayer)
	{
		// Null roots are ignored. Otherwise the root and every descendant get newLayer, depth
		// first.
		if( null == obj )
		{
			return;
		}

		obj.layer = newLayer;
		
		foreach( Transform child in obj.transform )
		{
			if( null == child )
			{
				continue;
			}

			set_layer_recursively( child.gameObject, newLayer );
		}
	}


	//====================
	// 通过 npc 主动收集，被动收集周围的角色
	// 因为 包含被动收集
	public bool calc_caster_near_by_friendship( obj_container p_caster, e_friendship p_e_type, float p_range, ref List<obj_container> p_lst_target )
	{
		// Appends to p_lst_target without clearing it. The caster itself is included when its
		// friendship matches, because its distance is 0.
		bool _b_update = false;
		
		foreach( KeyValuePair< int, obj_container > kp in _dic_cid_obj )
		{
			obj_container _con = kp.Value;
			if( null == _con )
			{
				continue;
			}				
			
			if( _con.get_friend_ship() != p_e_type )
			{
				continue;
			}			
			
			Vector3 _v_trg_pos = _con.get_pos();
			Vector3 _v_cst_pos = p_caster.get_pos();			
			Vector3 _diff_pos = _v_trg_pos - _v_cst_pos;
			
			// This is a full 3D distance, and the range check is inclusive. For example, a caster
			// at (0,0,0), a target at (3,4,0) and p_range 5 give a distance of 5, which is kept.
			float _f_dis = _diff_pos.magnitude;

			if( p_range < _f_dis )
			{
				continue;
			}
			
			p_lst_target.Add( _con );
			_b_update = true;
		}
		
		// True only if this call added at least one container, regardless of what p_lst_target
		// already held.
		return _b_update;
	}

	public bool get_list_char_by_friendship( e_friendship p_e_type, ref List<obj_container> p_lst )
	{
		bool _b = false;

		// Enemies come only from mgr_quest. Friends come from mgr_quest plus every member of the
		// player's active team. Any other friendship type adds nothing.
		if( p_e_type == e_friendship._e_enemy )
		{
			mgr_quest.singleton.get_char_by_friendship( p_e_type, ref p_lst );
		}
		else if( p_e_type == e_friendship._e_friend )
		{
			mgr_quest.singleton.get_char_by_friendship( p_e_type, ref p_lst );

			if( null != _ctl_self )
			{
				obj_avatar_team _team = _ctl_self.get_active_avatar_team();
				if( null != _team )
				{
					_team.get_team_members_all( ref p_lst );
				}
			}
		}

		// The result reflects the list's final count, including entries it held before the call.
		if( p_lst.Count > 0 )
		{
			_b = true;
		}

		return _b;
	}

	public bool get_list_char_by_friendship_no_constrain( e_friendship p_e_type, ref List<obj_container> p_lst )
	{
		bool _b = false;
		
		if( p_e_type == e_friendship._e_enemy )
		{
			// Same gathering as get_list_char_by_friendship, but uses mgr_quest's no_constrain
			// queries.
			mgr_quest.singleton.get_char_by_friendship_no_constrain( p_e_type, ref p_lst );
		}
		else if( p_e_type == e_friendship._e_friend )
		{
			mgr_quest.singleton.get_char_by_friendship_no_constrain( p_e_type, ref p_lst );
			
			if( null != _ctl_self )
			{
				obj_avatar_team _team = _ctl_self.get_active_avatar_team();
				if( null != _team )
				{
					_team.get_team_members_all( ref p_lst );
				}
			}
		}
		
		if( p_lst.Count > 0 )
		{
			_b = true;
		}
		
		return _b;
	}

	public void build_lst_char()
	{
		// Both lists are emptied first, because the gather methods only append.
		_lst_enemy.Clear();
		_lst_friend.Clear();
		
		get_list_char_by_friendship( e_friendship._e_enemy, ref _lst_enemy );
		get_list_char_by_friendship( e_friendship._e_friend, ref _lst_friend );
	}

	public bool is_exist_lst_enemy_friend()
	{
		if( _lst_enemy.Count > 0 ||
		    _lst_friend.Count > 0 )
		{
			return true;
		}
		
		return false;
	}

	public void set_active_all_lst_char( bool p_val )
	{
		build_lst_char();
	}

	public void build_active_all_lst_char()
	{
		_lst_friend.Clear();
		
		foreach( KeyValuePair< int, obj_container > kv in _dic_cid_obj )
		{
			obj_container _con = kv.Value;
			// Collects only containers that are loaded and active, into _lst_friend regardless of
			// friendship.
			if( null != _con && _con.is_loaded() && _con.is_active() )
			{
				_lst_friend.Add( _con );
			}
		}	
	}

	public bool get_list_char_no_dead( ref List<obj_container> p_lst )
	{
		bool _b = false;

		// Entries from mgr_quest are appended as returned. Team members are then added only if not
		// already present, which costs one Contains scan per member.
		mgr_quest.singleton.get_char_no_dead( ref p_lst );

		if( null != _ctl_self )
		{
			obj_avatar_team _team = _ctl_self.get_active_avatar_team();
			if( null != _team )
			{
				List<obj_container> _lst_temp = new List<obj_container>();
				_team.get_team_members_no_dead( ref _lst_temp );

				for( int i=0; i<_lst_temp.Count; ++i )
				{
					obj_container _con = _lst_temp[ i ];
					if( null == _con )
					{
						continue;
					}
					if( p_lst.Contains( _con ) )
					{
						continue;
					}

					p_lst.Add( _con );
				}
			}
		}
		
		if( p_lst.Count > 0 )
		{
			_b = true;
		}
		
		return _b;
	}


	
	// 스킬을 생성.
	public obj_pd_skill create_pd_skill( int p_res, 
	                                Vector3 p_v_pos, 
	                                Quaternion p_q_rot, 
	                                GameObject p_parent )		// 부모를 여기서 설정함.
	{
		// The resource is loaded and instantiated synchronously with no pose argument. Placement
		// is applied afterwards.
		data_resource _info = table_resource.singleton.find_info( p_res );
		if( null == _info )
		{
			return null;
		}
		
		// 이비동기로 만들어지는 리소스는 GameObject.Instantiate를 거쳐야지만 null이 실제로 null이 되는듯하다.
		GameObject _pd_skill = GameObject.Instantiate( 
		                                          mgr_resource.singleton.Load( _info._bundle_name, _info._name ) ) as GameObject;
		
		if( null == _pd_skill )
		{
			return null;
		}
		
		// 여기서 부모작업을 함.
		if( null != p_parent )
		{
			Transform _tr_effect 				= _pd_skill.transform;
			
			_tr_effect.parent 					= p_parent.transform;	
			
			// With a parent, p_v_pos and p_q_rot are local values relative to that parent. Without
			// one, they are world values.
			Vector3 _lv_position 				= p_v_pos;
			
			_tr_effect.localPosition 			= _lv_position;
			_tr_effect.localRotation			= p_q_rot;
		}
		else
		{
			_pd_skill.transform.rotation = p_q_rot;
			_pd_skill.transform.position = p_v_pos;
		}
		
		obj_pd_skill _skill = _pd_skill.GetComponent<obj_pd_skill>();
		
		return _skill;
	}

	//==========
	// 单纯创建容器对象 for hero

	public obj_container create_container( int p_id_avatar, GameObject p_parent )
	{
		
		// 创建obj_container
		info_avatar _info_avatar = table_avatar.singleton.find_avatar( p_id_avatar );
		// Builds a container with only the initial AI state set, the same as create_char_enemy.
		if( null == _info_avatar )
		{
			return null;
		}
		
		obj_container _con = null;	// container 
		
		_con = create_object( _info_avatar.info_res_container, 
		                     Vector3.zero, 
		                     Quaternion.identity, 
		                     p_parent );
		if( null == _con )
		{
			return null;
		}

		_con.set_load_next_ai_state( StateID.ai_waiting );
		
		return _con;
	}

	public int getRank(ulong p_exp)
	{
		int temp = 0;
		foreach(info_player info in table_player.singleton._dic_info.Values)
		{
			// Keeps the rank of the last entry whose total exp does not exceed p_exp, and stops at
			// the first entry above it. For example, totals 0, 100 and 300 with ranks 1, 2 and 3
			// give rank 2 for p_exp 150. A value below the first total gives 0. The result depends
			// on the dictionary yielding entries in ascending total-exp order.
			if((ulong)info.info_total_exp <= p_exp)
			{
				temp = info.info_rank;
			}
			else
			{
				break;
			}
		}
		return temp;
	}
	//==================  delay act  =================

	public void clear_delay_act()
	{
		// Drops pending acts without applying their SetActive.
		_lst_delay_act.Clear();
		_lst_del_delay_act.Clear();
	}
	
	//= 
	public void add_delay_act( GameObject p_obj, float p_delay, bool p_act )
	{
		// Queues one timed switch. When it fires, p_obj is set active or inactive according to
		// p_act.
		delay_act _act = new delay_act();
		
		_act._obj = p_obj;
		_act._t_delay = p_delay;
		_act._b_act = p_act;
		
		_lst_delay_act.Add( _act );
	}

	public void process_delay_act()
	{
		foreach( delay_act _act in _lst_delay_act )
		{
			// Each act is given this frame's Time.deltaTime, and only acts whose check_act returns
			// true fire this frame.
			bool _b = _act.check_act( Time.deltaTime );
			if( !_b )	continue;
			
			_lst_del_delay_act.Add( _act );

			// A destroyed target compares equal to null, so its act is still removed without any
			// call on the object.
			if( null != _act._obj )
			{
				_act._obj.SetActive( _act._b_act );
			}
		}
		
		foreach( delay_act _act in _lst_del_delay_act )
		{
			_lst_delay_act.Remove( _act );
		}
		
		_lst_del_delay_act.Clear();
	}

	// 테이블 로드
	public void load_table()
	{
		// Loads the resource table once per request. The flag is cleared only after load_data
		// returns.
		if( _b_load_table )
		{
			// 리소스 테이블 읽기
			table_resource.singleton.load_data( "game_data/info_resource" );
			
			_b_load_table = false;
		}
	}


}
