/*
 * Runs one reward card in a numbered slot. A card can show an avatar, an item or a coin amount.
 * set_info_single resolves a reward package, including a gachapon pick, and the st_content
 * overloads resolve content; both end in one of the three set_info fillers. For an avatar, Update
 * waits for the load, then places the avatar and binds the slot's render-to-texture camera output
 * to _tex_avater, once. start_panel slides the card to _tf_to after _t_delay and calls start;
 * end_panel slides it there from its current spot and calls finish, which frees the slot camera
 * and the avatar container. request_rotate_frame and process_rotate flip the frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ui_panel_reward_select : ui_panel_base
{
	
	/// <summary>
	/// Slot index, -1 until set. It selects the slot's render-to-texture camera and the portrait
	/// layer name, and it is the value passed to _query_select.
	/// </summary>
	public	int					_slot_id	= -1;
	public 	obj_container		_con_owner 	= null;
	public 	obj_avatar			_ava_owner 	= null;
	public	GameObject	        _ui_avatar = null;
	public	GameObject	        _ui_frame = null;
	public	UITexture			_tex_avater = null;
	public 	obj_quest			_quest 		= null;
	public	query_empty 		_query 		= null;
	public	query_p1_int 		_query_select = null;
	public	query_empty 		_query_arrive = null;
	public	GameObject			_bg_layer	= null;
	
	/// <summary>
	/// Cleared by reset, so a new avatar given afterward is placed again by Update.
	/// </summary>
	public	bool				_b_init		= false;
	
	public	info_item			_info_item 	= null;
	public	GameObject			_ui_grade 	= null;
	
	public	UILabel				_lbl_info 	= null;
	public	UISprite			_spr_gold	= null;
	public	UILabel				_lbl_gold 	= null;
	public	GameObject			_grade_pos	= null;
	
	public  Transform			_tf_to = null;
	public  float				_t_delay = 0.0f;
	
	public 	Vector3 			_sel_scale 	= Vector3.one;
	public	UISprite			_spr_back 	= null;
	public	bool 				_b_rot 		= false;
	public	bool	 			_b_back 	= true;
	public	float 				_request_rot= 0.0f;
	/// <summary>
	/// Turn speed of the frame in degrees per second. At 500 and 60 fps that is about 8.3 degrees
	/// per frame.
	/// </summary>
	public	float				_rot_speed	= 500.0f;
	public	UISprite			_spr_icon 	= null;
	/// <summary>
	/// One sprite per star. For grades below 5, the first grade entries are enabled, so the list
	/// must hold at least that many; grade 6 uses index 1.
	/// </summary>
	public	List<UISprite> 		_lst_grade	= null;
	public	UISprite			_spr_grade_5= null;
	public	UISprite			_spr_grade_back = null;
	public	UISprite			_spr_elem	= null;
	public	UISprite 			_spr_elem_back = null;
	public	UISprite			_spr_job	= null;
	
	/// <summary>
	/// Index 0 is the frame used for avatars, index 1 the one used for items and coins, so both
	/// entries must exist.
	/// </summary>
	public	List<string>		_lst_spr_frame = new List<string>();
	
	public ui_panel_reward_select() {
		
	}
	
	void Awake() {
		
	}
	
	void Start() {
		
	}
	
	void Update() {
		// Unlike the single reward panel, the check runs every frame only until _b_init is set,
		// and the rotation below still runs each frame.
		if ( ( _b_init == false ) && ( _con_owner != null ) && ( _con_owner.is_loaded() == true ) ) {
			db_scene scene = mgr_loader.singleton._db_scene;
			if ( null != scene ) {
				Transform tf = scene.get_gachar_pos();
				_con_owner.set_move_active( false );
				_con_owner.set_tf( tf );
			}
			
			dh_camera dh_cam = mgr_loader.singleton._dh_cam;
			if ( null != dh_cam ) {
				dh_cam.set_active_rtt( _slot_id, true );
				dh_cam.set_rtt_transfom( _slot_id, _con_owner.get_portrait_tf() );
				dh_cam.set_rtt_fov( _slot_id, 45.0f );
				
				if ( null != _tex_avater ) {
					Camera cam = dh_cam.get_rtt( _slot_id );
					if ( null != cam ) {
						// The card's texture shows whatever the slot camera renders into its
						// target texture.
						_tex_avater.mainTexture = cam.targetTexture;
					}
				}
			}
			if ( null != _ui_avatar ) {
				_ui_avatar.SetActive( true );
			}
			_con_owner.active_ui_info(false);
			
			_b_init = true;
		}
		
		// Runs every frame, whether or not an avatar is loaded.
		process_rotate();
	}
	
	void OnDestroy() {
		if ( null != _ui_grade ) {
			Destroy( _ui_grade );
		}
		if ( null != _con_owner ) {
			// A card destroyed without reset or finish still removes its avatar container here.
			mgr_obj.singleton.remove_container_obj_by_cid( _con_owner.get_cid(), false );
		}
	}
	
	
	/// <summary>
	/// p_con must not be null, since it is used without a check. Icon and gold start hidden, and
	/// this overload never enables them.
	/// </summary>
	public	void	set_info( obj_container p_con ) {
		if ( _spr_icon != null ) {
			_spr_icon.enabled = false;
		}
		if ( _spr_gold != null ) {
			_spr_gold.enabled = false;
		}
        
        _con_owner = p_con;
        _con_owner.set_active(true);
		storage_char d_d = p_con._char;
		
		// Grade 5 shows only the grade-5 sprite, and grade 6 adds star index 1. Any other grade
		// lights the first stars: grade 3 enables indices 0 to 2, and grade 0 or below enables
		// none.
		if ( d_d.get_grade() == 5 ) {
			if ( null != _spr_grade_5 ) {
				_spr_grade_5.enabled = true;
			}
		} else if ( d_d.get_grade() == 6 ) {
			if ( null != _spr_grade_5 ) {
				_spr_grade_5.enabled = true;
			}
			if ( null != _lst_grade[1] ) {
				_lst_grade[1].enabled = true;
			}
		} else {
			for ( var n = 0; n < d_d.get_grade(); n++ ) {
				_lst_grade[n].enabled = true;
			}
		}
		
		
		if ( _spr_grade_back != null ) {
			_spr_grade_back.color = get_grade( d_d.get_grade() );
		}
		if ( _spr_elem != null ) {
			_spr_elem.spriteName = _lst_spr_frame[0];
			// The element sprite uses frame 0 and is tinted from the coding-string table through
			// get_element.
			_spr_elem.color = get_element(_con_owner.get_element());
		}
		string temp = p_con.get_info_avatar().get_class_icon();
		if ( _spr_job != null ) {
			_spr_job.spriteName = temp;
		}
		if ( null != _lbl_info ) {
			// Uses NGUI colour markup: [00ffff] turns the text cyan and [-] ends it. Level 12 with
			// enchant 3 reads "LV.12 +3", with "+3" in cyan.
			_lbl_info.text = string.Format( "LV.{0} [00ffff]+{1}[-]", d_d.get_level(), d_d.get_enchant() );
		}
		if ( ( null != _spr_icon ) && ( null != d_d.get_atlas() ) ) {
			_spr_icon.atlas = d_d.get_atlas();
			_spr_icon.spriteName = d_d.get_icon();
		}
	}
	
	/// <summary>
	/// p_item must not be null. The grade stars follow the same rule as the avatar overload.
	/// </summary>
	public	void	set_info( info_item p_item ) {
		if ( p_item.info_grade == 5 ) {
			if ( null != _spr_grade_5 ) {
				_spr_grade_5.enabled = true;
			}
		} else if ( p_item.info_grade == 6 ) {
			if ( null != _spr_grade_5 ) {
				_spr_grade_5.enabled = true;
			}
			if ( null != _lst_grade[1] ) {
				_lst_grade[1].enabled = true;
			}
		} else {
			for ( var n = 0; n < p_item.info_grade; n++ ) {
				_lst_grade[n].enabled = true;
			}
		}
		if ( _spr_grade_back != null ) {
			_spr_grade_back.color = get_grade( p_item.info_grade );
		}
		
		if ( null != _lbl_info ) {
			string txt = string.Empty;
			// A name id of 0 or below leaves the label empty.
			if ( 0 < p_item.info_name_id ) {
				txt = table_string.singleton.get_string_by_key( p_item.info_name_id );
			}
			
			_lbl_info.text = string.Format( "{0}", txt );
		}
		
		if ( _spr_elem != null ) {
			_spr_elem.spriteName = _lst_spr_frame[1];
		}
		if ( _spr_job != null ) {
			_spr_job.enabled = false;
		}
		if ( null != _spr_icon ) {
			// An atlas id of 0 or below keeps the icon's current atlas and changes only the sprite
			// name.
			if ( 0 < p_item.info_atlas ) {
				_spr_icon.atlas = mgr_gui.singleton.get_ui_atlas( p_item.info_atlas );
			}
			_spr_icon.spriteName = p_item.info_icon;
			_spr_icon.enabled = true;
		}
	}
	
	/// <summary>
	/// Uses frame 1 with a white tint, shows a fixed label from the string table and the amount in
	/// the gold label. Grade sprites are left as they are.
	/// </summary>
	public	void	set_info( uint p_coin ) {
		if ( _spr_elem != null ) {
			Color temp = Color.white;
			_spr_elem.spriteName = _lst_spr_frame[1];
			_spr_elem.color = temp;
		}
		if ( _spr_job != null ) {
			_spr_job.enabled = false;
		}
		if ( null != _spr_icon ) {
			_spr_icon.enabled = true;
		}
		
		if ( null != _lbl_info ) {
			string txt = string.Empty;
			txt = table_string.singleton.get_string_by_key( 60000008 );
			_lbl_info.text = string.Format( "{0}", txt );
		}
		if ( null != _lbl_gold ) {
			_lbl_gold.text = p_coin.ToString();
		}
		if ( null != _spr_gold ) {
			_spr_gold.enabled = true;
		}
	}
	
	/// <summary>
	/// Stores the callback, quest, slot, target and delay, then fills the card from the package's
	/// drop type. A null package, or any lookup that finds nothing, leaves the card unfilled.
	/// </summary>
	public	void	set_info_single( obj_quest p_quest, info_reward_package p_rw_package, int p_index, Transform p_trans, float p_delay, query_p1_int p_query ) {
		Debug.Log("----------->ui_panel_reward_select --> set_info_single");
		_query_select = p_query;
		_quest = p_quest;
		_slot_id = p_index;
		_tf_to = p_trans;
		_t_delay = p_delay;
		db_scene scene = mgr_loader.singleton._db_scene;
		obj_control con = mgr_obj.singleton.get_self_control();
		obj_container con_temp = null;
		
		info_reward_package rw_pkg = p_rw_package;
		if ( rw_pkg != null ) {
			Debug.Log( string.Format( "--- info_reward_package {0} ", rw_pkg.info_package_id ) );
			if ( rw_pkg.info_drop_type == ZENVOVIA.e_package_drop.AVATAR ) {
				Debug.Log( string.Format( "--- info_reward_package AVATAR drop id {0} ", rw_pkg.info_drop_id ) );
				info_avatar avatar = table_avatar.singleton.find_avatar( rw_pkg.info_drop_id );
				if ( avatar != null ) {
					Debug.Log( string.Format( "--- info_reward_package {0} ", rw_pkg.info_package_id ) );
					// The layer name is built from the slot index, so slot 2 gives
					// "layer_portrait_2". NameToLayer returns -1 if no such layer exists.
					int layer = LayerMask.NameToLayer( string.Format("layer_portrait_{0}", p_index) );
					con_temp = mgr_obj.singleton.create_char_temp( avatar.info_id, layer, null );
					set_info( con_temp );
				}
			} else if ( rw_pkg.info_drop_type == ZENVOVIA.e_package_drop.ITEM ) {
				Debug.Log( string.Format( "--- info_reward_package ITEM drop id {0} ", rw_pkg.info_drop_id ) );
				info_item item = table_item.singleton.find_item( rw_pkg.info_drop_id );
				// An item that is not found leaves the card unset, because the set_info overload
				// for items reads its grade without checking.
				if ( item != null ) {
					set_info( item );
				}
			} else if ( rw_pkg.info_drop_type == ZENVOVIA.e_package_drop.GACHAPON ) {
				Debug.Log( string.Format( "--- info_reward_package GACHAPON drop id {0} ", rw_pkg.info_drop_id ) );
				
				info_gachapon prob = table_gachapon.singleton.find_info( rw_pkg.info_drop_id );
				if ( prob != null ) {
					// Gachapon takes two steps: first a package is picked from the info's package
					// id, then an avatar or item group is picked from that package.
					info_gachapon_package pkg = table_gachapon.singleton.calc_package_prob( prob.info_package_id );
					if ( pkg != null ) {
						if ( pkg.info_drop_type == ZENVOVIA.e_package_drop.AVATAR ) {
							info_avatar_group grp = table_gachapon.singleton.calc_avatar_prob( pkg.info_drop_group_id );
							Debug.Log( string.Format( "--- info_gachapon_package AVATAR info_drop_group_id {0} ", pkg.info_drop_group_id ) );
							info_avatar avatar = null;
							if ( grp != null ) {
								avatar = table_avatar.singleton.find_avatar( grp.info_avatar_id );
							}
							if ( avatar != null ) {
								// grp is not null here, because avatar can only be found when grp
								// was.
								Debug.Log( string.Format( "--- info_avatar_group {0} ", grp.info_avatar_id ) );
								int layer = LayerMask.NameToLayer( string.Format("layer_portrait_{0}", p_index) );
								con_temp = mgr_obj.singleton.create_char_temp( avatar.info_id, layer, null );
								set_info( con_temp );
							}
						} else if ( pkg.info_drop_type == ZENVOVIA.e_package_drop.ITEM ) {
							info_item_group grp = table_gachapon.singleton.calc_item_prob( pkg.info_drop_group_id );
							Debug.Log( string.Format( "--- info_gachapon_package ITEM info_drop_group_id {0} ", pkg.info_drop_group_id ) );
							info_item item = null;
							if ( grp != null ) {
								item = table_item.singleton.find_item( grp.info_item_id );
							}
							if ( item != null ) {
								set_info( item );
							}
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Stores the callbacks and end target like set_info_single, then fills the card from the
	/// content.
	/// </summary>
	public	void	set_info( obj_quest p_quest, FenteRio.st_content p_content, int p_idx, Transform p_trans, float p_delay, query_p1_int p_query ) {
		Debug.Log("----------->ui_panel_reward_select --> set_info net");
		_query_select = p_query;
		_quest = p_quest;
		_tf_to = p_trans;
		_t_delay = p_delay;
		_slot_id = p_idx;
		content_create(p_content, p_idx);
	}
	
	/// <summary>
	/// Fills the card only. Callbacks, slot, target and delay keep their previous values.
	/// </summary>
	public	void	set_info( FenteRio.st_content p_content, int p_idx ) 
	{
		content_create(p_content, p_idx);
	}

	private	void	content_create( FenteRio.st_content p_content, int p_index )
 	{
		qt_condi condi = mgr_quest.singleton._qt_reward_info;
		bool b_have = false;
		db_scene scene = mgr_loader.singleton._db_scene;
		obj_control con = mgr_obj.singleton.get_self_control();
		obj_container con_temp = null;
		// Content types other than avatar, item and coin leave the card unchanged.
		switch ( p_content._e_content_type ) {
			case FenteRio.e_content_type.e_avatar:
				int layer = LayerMask.NameToLayer( string.Format("layer_portrait_{0}", p_index) );
				con_temp = mgr_obj.singleton.create_char_temp( (int)p_content._code, layer, null );
				set_info( con_temp );
				break;
			case FenteRio.e_content_type.e_item:
				Debug.Log("ui_panel_reward_type_a ---> item");
				
				// Kept in _info_item even when the lookup returns null.
				_info_item = table_item.singleton.find_item( (int)p_content._code );
				if ( _info_item != null ) {
					set_info( _info_item );
				}
				break;
			case FenteRio.e_content_type.e_coin:
				Debug.Log("ui_panel_reward_type_a ---> e_coin");
				set_info( (uint)p_content._code );
				break;
		}
	}
	
	/// <summary>
	/// Reports this card's slot to the selection callback, and does nothing if none is set.
	/// </summary>
	public	void	on_go_xxx() {
		if ( null != _query_select ) {
			_query_select(_slot_id);
		}
	}
	
	/// <summary>
	/// Prepares the exit: end_panel slides to p_trans after p_delay, and p_query fires once, from
	/// start or finish.
	/// </summary>
	public	void	set_end( Transform p_trans, float p_delay, query_empty p_query ) {
		_query_arrive = p_query;
		_tf_to = p_trans;
		_t_delay = p_delay;
	}
	
	/// <summary>
	/// Empties the card for reuse: removes the avatar, turns off the slot camera, hides the avatar
	/// view and clears _b_init. Grade, element and job sprites are not touched.
	/// </summary>
	public	void	reset() {
		if ( null != _con_owner ) {
			mgr_obj.singleton.remove_container_obj_by_cid( _con_owner.get_cid(), false );
			dh_camera dh_cam = mgr_loader.singleton._dh_cam;
			if ( null != dh_cam ) {
				dh_cam.set_active_rtt( _slot_id, false );
			}
			if ( null != _ui_avatar ) {
				_ui_avatar.SetActive( false );
			}
			
			_con_owner = null;
		}
		_b_init = false;
		if ( null != _ui_grade ) {
			Destroy( _ui_grade );
		}
		if ( null != _lbl_info ) {
			string txt = string.Empty;
			_lbl_info.text = string.Format( "{0}", txt );
		}
		
		if ( null != _spr_icon ) {
			_spr_icon.enabled = false;
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// UI POSITIONER
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public	void	set_arrive_query( query_empty p_query ) {
		_query_arrive = p_query;
	}
	
	/// <summary>
	/// Without the scale tween, start runs at once, which fires the callbacks. callWhenFinished is
	/// not set here and keeps its last value, such as finish_scale after restore_scale.
	/// </summary>
	public	void	request_select() {
		if ( null == m_tw_start_scale ) {
			start();
			return;
		}
		m_tw_start_scale.method = _tw_s_method;
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.to = _sel_scale;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
		
	}
	
	/// <summary>
	/// Needs m_tw_start_scale, which is used without a check. Scales from the current size back to
	/// one.
	/// </summary>
	public	void	restore_scale() {
		m_tw_start_scale.method = _tw_s_method;
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.callWhenFinished = "finish_scale";
		m_tw_start_scale.from = this.transform.localScale;
		m_tw_start_scale.to = Vector3.one;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
		
	}
	
	public	void	finish_scale() {
	}
	
	public	void	request_rotate_frame( float p_angle ) {
		_b_rot = true;
		_request_rot = p_angle;
	}
	
	/// <summary>
	/// Each frame turns _ui_frame about Y. While the angle is 90 degrees or less, the back sprite
	/// shows only if it was hidden before the turn began. The turn stops once the angle passes 300
	/// or falls to the requested angle or below, and _b_back then records whether the back is
	/// showing. _ui_frame and _spr_back are used without checks.
	/// </summary>
	public	void	process_rotate() {
		if ( _b_rot == false ) {
			return;
		}
		
		_ui_frame.transform.Rotate( Vector3.up * _rot_speed * Time.deltaTime );
		
		// eulerAngles.y lies in the range from 0 up to 360.
		float angle = _ui_frame.transform.eulerAngles.y;
		if ( angle <= 90.0f ) {
			if ( null != _spr_back ) {
				if ( _b_back == false ) {
					_spr_back.enabled = true;
				} else {
					_spr_back.enabled = false;
				}
			}
		}
	
		if ( 300.0f < angle || angle <= _request_rot ) {
			_ui_frame.transform.Rotate( Vector3.up * 1 );
			_b_rot = false;
			if ( _spr_back.enabled == true ) {
				_b_back = true;
			} else {
				_b_back = false;
			}
		}
	}
	
	/// <summary>
	/// Grades 1 to 6 read a pipe-separated colour from the coding-string table, and each part fills
	/// Color index 0 to 3 (r, g, b, a). "1|0.5|0|1" gives (1, 0.5, 0, 1). Any other grade, or an
	/// empty string, gives white. With fewer parts the rest stay at white's 1. More than four parts
	/// make the indexer throw, and text that is not a number makes float.Parse throw.
	/// </summary>
	public	Color	get_grade( int p_val ) {
		Color color = Color.white;
		string txt = string.Empty;
		if ( p_val == 1 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_1 );
		} else if ( p_val == 2 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_2 );
		} else if ( p_val == 3 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_3 );
		} else if ( p_val == 4 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_4 );
		} else if ( p_val == 5 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_5 );
		} else if ( p_val == 6 ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_6 );
		}
		
		if ( string.IsNullOrEmpty( txt ) ) {
			return color;
		}
		string[] val = txt.Split('|');
		int n = 0;
		while ( n < val.Length ) {
			string s = val[n];
			// Invariant culture makes "0.5" parse the same under any system locale.
			color[n] = float.Parse( s, System.Globalization.CultureInfo.InvariantCulture );
			n++;
		}
		return color;
	}
	
	/// <summary>
	/// ALL and any element not listed give white. WOOD reads the TREE key. Parsing follows
	/// get_grade.
	/// </summary>
	public	Color	get_element( ZENVOVIA.e_elem p_val ) {
		Color color = Color.white;
		string txt = string.Empty;
		if ( p_val == ZENVOVIA.e_elem.ALL ) {
			txt = string.Empty;
		} else if ( p_val == ZENVOVIA.e_elem.FIRE ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE );
		} else if ( p_val == ZENVOVIA.e_elem.WATER ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER );
		} else if ( p_val == ZENVOVIA.e_elem.WOOD ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE );
		} else if ( p_val == ZENVOVIA.e_elem.LIGHT ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT );
		} else if ( p_val == ZENVOVIA.e_elem.DARK ) {
			txt = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK );
		}
		
		if ( string.IsNullOrEmpty( txt ) ) {
			return color;
		}
		string[] val = txt.Split('|');
		int n = 0;
		while ( n < val.Length ) {
			string s = val[n];
			color[n] = float.Parse( s, System.Globalization.CultureInfo.InvariantCulture );
			n++;
		}
		return color;
	}
	
	/// <summary>
	/// Fades out and slides from the current position to _tf_to after _t_delay, then calls finish.
	/// _tf_to must be set by then.
	/// </summary>
	public	override	void	end_panel() {
		if ( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		if ( null == m_tw_end_pos ) {
			finish();
			return;
		}
		// FADE
		m_tw_end_alpha.from = 1.0f;
		m_tw_end_alpha.to = 0.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		// POS
		
		m_tw_end_pos.method = _tw_e_method;
		
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "finish";
		m_tw_end_pos.from = this.gameObject.transform.localPosition;
		m_tw_end_pos.delay = _t_delay;
		m_tw_end_pos.to = _tf_to.localPosition;
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}
	
	/// <summary>
	/// Unlike the single reward panel, no background is created. The slide starts from the tween's
	/// configured start point, not the current position.
	/// </summary>
	public	override	void	start_panel() {
		int depth = 20;
		mgr_gui.adjust_depth( this.gameObject, depth );
		
		if ( null == m_tw_end_alpha ) {
			start();
			return;
		}
		if ( null == m_tw_end_pos ) {
			start();
			return;
		}
		// FADE
		m_tw_end_alpha.from = 0.0f;
		m_tw_end_alpha.to = 1.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		// POS
		
		m_tw_end_pos.method = _tw_s_method;
		
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "start";

		m_tw_end_pos.to = _tf_to.localPosition;
		_v_to = _tf_to.localPosition;
		m_tw_end_pos.delay = _t_delay;
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}
	
	/// <summary>
	/// The arrive callback is cleared after it fires, so it runs only once. finish fires both
	/// callbacks the same way.
	/// </summary>
	public	override	void	start() {
		if ( _query != null ) {
			_query();
		}
		if ( _query_arrive != null ) {
			_query_arrive();
		}
		_query_arrive = null;
		base.start();
	}
	
	public	override	void	request_finish() {
		base.request_finish();
	}
	
	/// <summary>
	/// Releases the slot camera and removes the avatar container before the callbacks run and
	/// before base.finish.
	/// </summary>
	public	override	void	finish() {
		if ( null != _bg_layer ) {
			Destroy( _bg_layer );
			_bg_layer = null;
		}
		
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if ( null != dh_cam ) {
			dh_cam.set_active_rtt( _slot_id, false );
		}
		
		if ( null != _con_owner ) {
			mgr_obj.singleton.remove_container_obj_by_cid( _con_owner.get_cid(), false );
		}
		
		if ( _query != null ) {
			_query();
		}
		if ( _query_arrive != null ) {
			_query_arrive();
		}
		_query_arrive = null;
		base.finish();
	}
}
