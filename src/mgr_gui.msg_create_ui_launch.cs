using System;
using System.Collections.Generic;
using UnityEngine;

public partial class mgr_gui : MonoBehaviour
{
	public ui_panel_msg show_msg(e_ui_msg_type p_msg_type, string p_str_msg, e_ui_msg p_type, GameObject p_receiver, string p_callback_ok, string p_callback_cancel, float p_time, query_empty p_expire_callback)
	{
		if( m_cur_msg_id != -1 ) {
			hide_msg(m_cur_msg_id);
			m_cur_msg_id = -1;
		}

		if( m_dic_type_msg.ContainsKey(p_msg_type) == true ) {
			return null;
		}

		GameObject		ui_obj = null;
		if( _pf_pl_msg != null ) {
			ui_obj = create_ui_by_prefabs(_pf_pl_msg, e_ui_anchor._e_center);
		} else {
			ui_obj = create_ui_by_path("res_ui_base/panel/panel_msg", e_ui_anchor._e_center);
		}
		
		
		if (null == ui_obj) {
			return null;
		}

		ui_obj.SetActive(true);

		ui_panel_msg			ui_msg = ui_obj.GetComponent<ui_panel_msg>();
		if (null == ui_msg) {
			return null;
		}

		m_dic_type_msg.Add(p_msg_type, ui_msg);

		ui_msg.m_type = p_msg_type;
		if( ui_msg.m_type == e_ui_msg_type._e_processing ) {
			ui_msg.set_ui_process();
		}
		
		ui_msg.set_auto_destroy(p_time, p_expire_callback);

		int	cur_depth = singleton.get_popup_depth();
		UIPanel	pl_ui = ui_obj.GetComponent<UIPanel>();
		if( null != pl_ui ) {
			pl_ui.depth	= cur_depth;
			ui_msg.set_use_custon_depth(true);
		}

		ui_msg.show_msg(p_type);

		ui_msg.set_message(p_str_msg);

		if (null != p_receiver) {
			ui_msg.m_receiver		= p_receiver;
			ui_msg.m_callback_ok	= p_callback_ok;
			ui_msg.m_callback_cancel = p_callback_cancel;
		}

		return ui_msg;
	}

	//! \brief		Show a Message Panel by using string_info
	//! \param[in]	p_msg_type	message type
	//! \param[in]	p_str_msg	string index
	//! \param[in]	p_type		message type
	//! \param[in]	p_receiver	GameObject . it must have methods	 p_callback_ok or p_callback_cancel
	//! \param[in]	p_callback_ok		signal
	//! \param[in]	p_callback_cancel	signal
	public ui_panel_msg show_msg_by_string_index(e_ui_msg_type p_msg_type, string p_str_msg, e_ui_msg p_type, GameObject p_receiver = null, string p_callback_ok = null, string p_callback_cancel = null)
	{
		if (m_cur_msg_id != -1) {
			hide_msg(m_cur_msg_id);
			m_cur_msg_id	= -1;
		}

		if (m_dic_type_msg.ContainsKey(p_msg_type) == true) {
			return null;
		}

		// check string
		string_info		str_info	= table_string.singleton.find_info(p_str_msg);
		if (str_info == null) {
			return null;
		}

		GameObject			ui_obj = create_ui_by_type(e_panel_type._e_msg, e_ui_anchor._e_center);
		if (null == ui_obj) {
			return null;
		}

		ui_panel_msg		ui_msg = ui_obj.GetComponent<ui_panel_msg>();
		if (null == ui_msg) {
			return null;
		}

		m_dic_type_msg.Add(p_msg_type, ui_msg);

		ui_msg.m_type	= p_msg_type;
		if (ui_msg.m_type == e_ui_msg_type._e_processing) {
			ui_msg.set_ui_process();
		}


		ui_msg.show_msg(p_type);

		string			sz_msg	= table_string.singleton.get_string_by_keyname(p_str_msg);
		ui_msg.set_message(sz_msg);

		if (null != p_receiver) {
			ui_msg.m_receiver = p_receiver;
			ui_msg.m_callback_ok = p_callback_ok;
			ui_msg.m_callback_cancel = p_callback_cancel;
		}

		return ui_msg;
	}

	public ui_panel_msg show_msg_loader(e_ui_msg_type p_msg_type, string p_str_msg, e_ui_msg p_type, GameObject p_receiver, string p_callback_ok, string p_callback_cancel)
	{
		if (m_cur_msg_id != -1) {
			hide_msg(m_cur_msg_id);
			m_cur_msg_id	= -1;
		}

		if (m_dic_type_msg.ContainsKey(p_msg_type) == true) {
			return null;
		}

		GameObject			ui_obj = create_ui_by_type(e_panel_type._e_loader_msg, e_ui_anchor._e_center);
		if (null == ui_obj) {
			return null;
		}

		ui_panel_msg		ui_msg = ui_obj.GetComponent<ui_panel_msg>();
		if (null == ui_msg) {
			return null;
		}

		ui_msg.set_loader(true);

		m_dic_type_msg.Add(p_msg_type, ui_msg);

		ui_msg.m_type	= p_msg_type;
		if (ui_msg.m_type == e_ui_msg_type._e_processing) {
			ui_msg.set_ui_process();
		}
		ui_msg.show_msg(p_type);

		ui_msg.set_message(p_str_msg);

		if (null != p_receiver) {
			ui_msg.m_receiver = p_receiver;
			ui_msg.m_callback_ok = p_callback_ok;
			ui_msg.m_callback_cancel = p_callback_cancel;
		}

		return ui_msg;
	}

	public void hide_type_msg(e_ui_msg_type p_msg_type)
	{
		if (!m_dic_type_msg.ContainsKey(p_msg_type))
			return;

		ui_panel_msg		ui_msg	= m_dic_type_msg[p_msg_type];
		ui_msg.hide_msg();
	}

	public void remove_type_msg(e_ui_msg_type p_msg_type)
	{
		m_dic_type_msg.Remove(p_msg_type);
	}

	public GameObject create_ui_by_type(e_panel_type p_type, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_2d_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_2d_anchor[(int)p_anchor];

		int		i_type		= (int)p_type;
		GameObject		obj_tmp = Instantiate(mgr_resource.singleton.Load("ui", "res_ui_base/panel/panel" + p_type.ToString().Substring(2))) as GameObject;
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject create_ui_3d_by_type(e_panel_type p_type)
	{
		if (null == m_ui_3d_anchor)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_3d_anchor;

		int		i_type = (int)p_type;
		GameObject obj_tmp = Instantiate(mgr_resource.singleton.Load("ui", "res_ui_base/panel/panel" + p_type.ToString().Substring(2))) as GameObject;
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject create_ui_top_by_type(e_panel_type p_type, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_top_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_top_anchor[(int)p_anchor];

		int		i_type		= (int)p_type;
		GameObject		obj_tmp = Instantiate(mgr_resource.singleton.Load("ui", "res_ui_base/panel/panel" + p_type.ToString().Substring(2))) as GameObject;
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject create_ui_by_path(string p_path, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_2d_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_2d_anchor[(int)p_anchor];

		UnityEngine.Object		res_prefab = mgr_resource.singleton.Load("ui", p_path);
		
		GameObject		obj_tmp = Instantiate(res_prefab) as GameObject;
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject create_ui_by_path(string p_path, GameObject p_parent)
	{
		UnityEngine.Object		res_prefab = mgr_resource.singleton.Load("ui", p_path);
		
		GameObject		obj_tmp = Instantiate(res_prefab) as GameObject;

		if (null != p_parent) {
			Transform ui_transform = obj_tmp.transform;

			Vector3			vPos = obj_tmp.transform.position;
			Vector3			vScale = obj_tmp.transform.localScale;

			ui_transform.parent = p_parent.transform;

			ui_transform.localPosition = vPos;
			ui_transform.localRotation = Quaternion.identity;
			ui_transform.localScale = vScale;
		}
		return obj_tmp;
	}

	public GameObject create_ui_by_prefabs(GameObject p_obj, GameObject p_parent)
	{
		GameObject		obj_tmp = (GameObject)Instantiate(p_obj);

		if (null != p_parent) {
			Transform ui_transform = obj_tmp.transform;

			Vector3			vPos = obj_tmp.transform.position;
			Vector3			vScale = obj_tmp.transform.localScale;

			ui_transform.parent = p_parent.transform;

			ui_transform.localPosition = vPos;
			ui_transform.localRotation = Quaternion.identity;
			ui_transform.localScale = vScale;
		}
		return obj_tmp;
	}

	public GameObject create_ui_by_prefabs(GameObject p_obj, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_2d_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_2d_anchor[(int)p_anchor];

		GameObject		obj_tmp = (GameObject)Instantiate(p_obj);
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject get_ui_anchor(e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_2d_anchor.Length)
			return null;

		GameObject		ui_anchor = m_ui_2d_anchor[(int)p_anchor];
		return ui_anchor;
	}

	public GameObject create_ui_top_by_path(string p_path, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_top_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_top_anchor[(int)p_anchor];

		UnityEngine.Object		res_prefab = mgr_resource.singleton.Load("ui", p_path);
		
		GameObject		obj_tmp = Instantiate(res_prefab) as GameObject;
		
		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public GameObject create_ui(int p_res, GameObject p_parent)
	{
		data_resource		res_info	= table_resource.singleton.find_info(p_res);
		if (res_info == null) {
			// no data in resource
			return null;
		}

		UnityEngine.Object		res_prefab = mgr_resource.singleton.Load(res_info._bundle_name, res_info._name);

		GameObject		obj_tmp = Instantiate(res_prefab) as GameObject;

		if (null != p_parent) {
			Transform ui_transform = obj_tmp.transform;

			Vector3			vPos = obj_tmp.transform.position;
			Vector3			vScale = obj_tmp.transform.localScale;

			ui_transform.parent = p_parent.transform;

			ui_transform.localPosition = vPos;
			ui_transform.localRotation = Quaternion.identity;
			ui_transform.localScale = vScale;
		}
		return obj_tmp;
	}

	public GameObject create_ui(int p_res, e_ui_anchor p_anchor)
	{
		int		i_anchor = (int)p_anchor;
		if (i_anchor >= m_ui_2d_anchor.Length)
			return null;

		// some hard coding code.
		GameObject		ui_anchor = m_ui_2d_anchor[(int)p_anchor];

		// table
		data_resource		res_info	= table_resource.singleton.find_info(p_res);
		if (res_info == null) {
			// no data in resource
			return null;
		}

		UnityEngine.Object		res_prefab = mgr_resource.singleton.Load(res_info._bundle_name, res_info._name, typeof(GameObject));
		if (null == res_prefab) {
			Debug.Log(string.Format("error create_ui _info  {0} {1}", res_info._bundle_name, res_info._name));
			return null;
		}

		GameObject		obj_tmp = Instantiate(res_prefab) as GameObject;
		
		if (null == obj_tmp) {
			return null;
		}

		Transform ui_transform = obj_tmp.transform;

		Vector3			vPos = obj_tmp.transform.position;
		Vector3			vScale = obj_tmp.transform.localScale;

		ui_transform.parent = ui_anchor.transform;

		ui_transform.localPosition = vPos;
		ui_transform.localRotation = Quaternion.identity;
		ui_transform.localScale = vScale;
		return obj_tmp;
	}

	public UIAtlas get_ui_atlas(int p_res)
	{
		data_resource		res_info	= table_resource.singleton.find_info(p_res);

		if (res_info == null) {
			// no data in resource
			return null;
		}

		return mgr_resource.singleton.Load(res_info._bundle_name, res_info._name, typeof(UIAtlas)) as UIAtlas;
	}

	public UIAtlas get_ui_atlas_lu(int p_res)
	{
		data_resource		res_info	= table_resource.singleton.find_info(p_res);

		if (res_info == null) {
			// no data in resource
			return null;
		}

		string		sz_full	= string.Format("{0}_lu", res_info._name);

		return mgr_resource.singleton.Load(res_info._bundle_name, sz_full, typeof(UIAtlas)) as UIAtlas;
	}

	public Texture load_ui_texture(int p_res)
	{
		data_resource		res_info = table_resource.singleton.find_info(p_res);
		if (res_info == null) {
			return null;
		}

		return mgr_resource.singleton.Load(res_info._bundle_name, res_info._name, typeof(Texture)) as Texture;
	}

	public UIFont get_ui_font(string p_name)
	{
		GameObject		obj_font = Instantiate(Resources.Load(p_name)) as GameObject;
        if (null != obj_font)
        {
			UIFont			ui_font = obj_font.GetComponent<UIFont>();
			return ui_font;
		}
		return null;
	}

	public void request_quit_application()
	{
		string s = table_string.singleton.get_string_by_key(2020);
		singleton.show_msg(e_ui_msg_type._e_quite, s, e_ui_msg._e_ok_cancel, this.gameObject, "ok_quit", null);
	}

	public void request_quit_application(string _msg)
	{
		singleton.show_msg(e_ui_msg_type._e_quite, _msg, e_ui_msg._e_ok, this.gameObject, "ok_quit_process", null);
	}

	public void session_expired_than_relogin_application()
	{
		singleton.show_msg(e_ui_msg_type._e_reconnect_ing
			, get_coding_string.common.msg_sessin_expired()
			, e_ui_msg._e_ok, this.gameObject, "relogin_req", null);
	}

	public void relogin_req()
	{
	}

	public void cancel_quit()
	{
		singleton.m_b_quit_process = false;
	}

	public void ok_quit_process()
	{
		string			sz_msg	= table_string.singleton.get_string_by_keyname("msg_process_quit");


		singleton.show_msg(e_ui_msg_type._e_quite_process, sz_msg, e_ui_msg._e_none, this.gameObject, "ok_quit", null, m_quit_time, null);
		singleton.m_b_quit_process = true;

		mgr_wrap_net.singleton.send_user_update_req();
	}

	public void ok_quit()
	{
		Debug.Log("mgr_gui : ok_quit");

		if (mgr_network.singleton.network != null) {
			mgr_network.singleton.network.End();
		}

		if (null != mgr_ad_plugin.singleton) {
			mgr_ad_plugin.singleton.app_close();
		}

		mgr_wrap_native.singleton.terminate_app();

		if (true == mgr_network.singleton._b_single) {
			Application.Quit();
		} else {
			FenteRio.web.singleton.game_exit();
		}
	}

	public void get_out_game()
	{
	}

	public void request_exit_game()
	{
		mgr_loader.singleton.request_next_scene(100000);
	}

	public bool is_free_regen()
	{
		return false;
	}

	public void ok_regen()
	{

	}

	public void show_cash_shop()
	{

	}

	public void cancel_cash_shop()
	{
		get_out_game();
	}

	public void fail_regen()
	{
		get_out_game();
	}

	public void show_reconnect_msg()
	{
		hide_type_msg(e_ui_msg_type._e_reconnect_ing);

		string		sz_prev = table_string.singleton.get_string_by_keyname("txt_color_blue");
		string		sz_msg = sz_prev + table_string.singleton.get_string_by_keyname("msg_reconnect_server") + "[-]  ";
		show_msg(e_ui_msg_type._e_reconnect, sz_msg, e_ui_msg._e_ok_cancel, this.gameObject, "ok_reconnect", "cancel_reconnect");
	}

	public void show_server_disconnect_msg(string _msg)
	{
		string		sz_prev = table_string.singleton.get_string_by_keyname("txt_color_blue");
		show_msg(e_ui_msg_type._e_quite, _msg, e_ui_msg._e_ok, this.gameObject, "cancel_reconnect", "cancel_reconnect");
	}

	public void ok_reconnect()
	{
		if (mgr_network.singleton.network._reconnect_try_count >= 2) {
			mgr_wrap_native.singleton.terminate_app();
			return;
		}

		mgr_network.singleton.network.reconnect_gs();
		singleton.show_msg_by_string_index(e_ui_msg_type._e_reconnect_ing, "msg_connect_server", e_ui_msg._e_none, null, null, null);
	}

	public void cancel_reconnect()
	{
		mgr_wrap_native.singleton.terminate_app();
	}

	public void request_finish_all_panel()
	{
	}

	public void on_msg_payment(string p_cmd)
	{
		string sz_msg = string.Empty;
		if ("CANCEL" == p_cmd) {
			sz_msg = table_string.singleton.get_string_by_keyname("msg_cancel_payment");
			this.show_msg(e_ui_msg_type._e_normal, sz_msg, e_ui_msg._e_ok, null, null, null);
		} else if ("FAIL" == p_cmd) {
			sz_msg = table_string.singleton.get_string_by_keyname("msg_fail_payment");
			show_msg(e_ui_msg_type._e_normal, sz_msg, e_ui_msg._e_ok, null, null, null);
		}
	}

	public void OnApplicationPause(bool p_pause)
	{
		if (p_pause == true) {
			_sav_time_scale		= Time.timeScale;
			Time.timeScale	= 0.0f;
		} else {
			Time.timeScale	= _sav_time_scale;
		}
	}

	public void on_write_review()
	{

	}

	public void ok_write_review()
	{

	}

	public void receive_notice(string p_message)
	{
	}

	public void show_tip()
	{
	}

	//! \brief		Show a Message Panel by using path
	//! \param[in]	p_msg_type	message type
	//! \param[in]	p_str_msg	string index
	//! \param[in]	p_type		message type
	//! \param[in]	p_receiver	GameObject . it must have methods	 p_callback_ok or p_callback_cancel
	//! \param[in]	p_callback_ok		signal
	//! \param[in]	p_callback_cancel	signal
	public ui_panel_msg show_msg_by_path(e_ui_msg_type p_msg_type, string p_str_msg, e_ui_msg p_type, GameObject p_receiver, string p_callback_ok, string p_callback_cancel)
	{
		if (m_cur_msg_id != -1) {
			hide_msg(m_cur_msg_id);
			m_cur_msg_id	= -1;
		}

		if (m_dic_type_msg.ContainsKey(p_msg_type) == true) {
			return null;
		}

		GameObject			ui_obj = create_ui_top_by_path("res_ui_base/panel_msg", e_ui_anchor._e_center);
		if (null == ui_obj) {
			return null;
		}

		ui_panel_msg		ui_msg = ui_obj.GetComponent<ui_panel_msg>();
		if (null == ui_msg) {
			return null;
		}

		ui_msg.set_loader(true);

		m_dic_type_msg.Add(p_msg_type, ui_msg);

		ui_msg.m_type	= p_msg_type;
		if (ui_msg.m_type == e_ui_msg_type._e_processing) {
			ui_msg.set_ui_process();
		}
		ui_msg.show_msg(p_type);

		ui_msg.set_message(p_str_msg);

		if (null != p_receiver) {
			ui_msg.m_receiver		= p_receiver;
			ui_msg.m_callback_ok	= p_callback_ok;
			ui_msg.m_callback_cancel = p_callback_cancel;
		}

		return ui_msg;
	}

	public void ok_open_url()
	{
		string			sz_url	= string.Empty;

		#if UNITY_ANDROID
		sz_url = "http://m.update.example/link/update/index.php?gid=app_main&market=5&apptype=36";		// Android Market
		#elif UNITY_IPHONE
		sz_url = "http://link.update.example/updatelink/index.php?gid=app_ios&market=1";	// iPhone App Store
		#else
		sz_url = "http://m.update.example/link/update/index.php?gid=app_main&market=5&apptype=36";		// Android Market
		#endif

		Application.OpenURL(sz_url);
	}

	public void request_checking_patch()
	{
		GameObject			ui_obj = singleton.create_ui_by_path("res_ui_base/panel/panel_check_patch", e_ui_anchor._e_center);
		if (null != ui_obj) {
			ui_panel_check_patch		ui_cp = ui_obj.GetComponent<ui_panel_check_patch>();
			if (null != ui_cp) {
				ui_cp.start_panel();
			}
		}
	}

	public void request_connect_sns()
	{
		GameObject			ui_obj = singleton.create_ui_by_path("res_ui_base/panel/panel_connect_sns", e_ui_anchor._e_center);
		if (null != ui_obj) {
			ui_panel_connect_sns		ui_cp = ui_obj.GetComponent<ui_panel_connect_sns>();
			if (null != ui_cp) {
				ui_cp.start_panel();
			}
		}
	}

	public void complete_connect_server()
	{
		if (null == _pl_connect_server)
			return;

		if (mgr_network.singleton._server_type == e_server_type._e_gs) {
			_pl_connect_server.on_connect_gs();
		}
	}

	public void complete_connect_web_server()
	{
		singleton.hide_type_msg(e_ui_msg_type._e_processing);

		if (null != _pl_nickname) {
			_pl_nickname.request_finish();
		}

		if (null == _pl_connect_web)
			return;

		if (mgr_network.singleton._server_type == e_server_type._e_web) {
			_pl_connect_web.set_base_data();
		} else if (mgr_network.singleton._server_type == e_server_type._e_gs) {
			_pl_connect_web.on_connect_gs();
		}
	}

	public void complete_connect_gs()
	{
		if (null == _pl_connect_gs)
			return;

        _pl_connect_gs.request_finish ();        
	}

	public void complete_enter_game()
	{
		if (null == _pl_enter_game)
			return;

		_pl_enter_game.request_finish();
	}

	public void request_show_btn_start()
	{
		if (null == _pl_enter_game)
			return;

		_pl_enter_game.on_show_btn_start();
	}

	public void request_nickname()
	{
		GameObject		ui_obj = singleton.create_ui_by_path("res_ui_base/panel/panel_nicname", e_ui_anchor._e_center);

		if( null != ui_obj ) {
			ui_panel_nicname	pl_cp = ui_obj.GetComponent<ui_panel_nicname>();
			if( null != pl_cp ) {
				pl_cp.start_panel();
			}
		}
	}

	public void request_nickname_query(string p_nick, string p_error)
	{
		if( null != _pl_nickname ) {
			_pl_nickname._query_result(p_nick, p_error);
		}
	}
	
	public void request_load()
	{
		if ((null != _pl_load) && (_pl_load != null)) {
			DestroyObject (_pl_load.gameObject);
			_pl_load = null;
		}
		GameObject ui_obj = singleton.create_ui_by_path("res_ui_base/panel/panel_load", e_ui_anchor._e_center);
		if (null != ui_obj) {
			ui_panel_load pl_cp = ui_obj.GetComponent<ui_panel_load>();
			if (null != pl_cp) {
                ui_panel_load.load_type lt = ui_panel_load.load_type.normal;
                if( true == mgr_loader.singleton.is_first_load() ) {
                    lt = ui_panel_load.load_type.first;
                    mgr_loader.singleton.set_first_load_off();
                }
                // 한번의 버퍼가 필요해서 ( 다음 로딩에서 컨트롤 할 수 있도록 )
                obj_quest temp_q = mgr_quest.singleton.get_active();
                if( null != temp_q ) {
                    pl_cp._b_ctl_quest  = temp_q._b_ctl_ui_load;
                }
                pl_cp.initialize_before_first_update(lt);
				pl_cp._query_compl = null;
                pl_cp.start_panel();
                
            }
        }
    }

	public void request_load(query_empty p_query)
	{
		if ((null != _pl_load) && (_pl_load != null)) {
			DestroyObject (_pl_load.gameObject);
			_pl_load = null;
		}
		GameObject ui_obj = singleton.create_ui_by_path("res_ui_base/panel/panel_load", e_ui_anchor._e_center);
		if (null != ui_obj) {
			ui_panel_load pl_cp = ui_obj.GetComponent<ui_panel_load>();
			if (null != pl_cp) {
                ui_panel_load.load_type lt = ui_panel_load.load_type.normal;
                if( true == mgr_loader.singleton.is_first_load() ) {
                    lt = ui_panel_load.load_type.first;
                    mgr_loader.singleton.set_first_load_off();
                }
                // 한번의 버퍼가 필요해서 ( 다음 로딩에서 컨트롤 할 수 있도록 )
                obj_quest temp_q = mgr_quest.singleton.get_active();
                if( null != temp_q ) {
                    pl_cp._b_ctl_quest  = temp_q._b_ctl_ui_load;
                }
                pl_cp.initialize_before_first_update(lt);
                pl_cp._query_compl = p_query;
                pl_cp.start_panel();
                
            }
        }
    }

	public void set_load_progress(string p_name, float p_val)
	{
		if (null == _pl_load)
			return;

		_pl_load.set_load_file( p_name );
		_pl_load.set_pb_value(p_val);
	}

	public void complete_load(bool p_b_game)
	{
		if (null == _pl_load)
			return;

		_pl_load._b_game = p_b_game;
		_pl_load.request_finish();
	}

	public void set_sprite_bg(string p_name)
	{
		if (null == _pl_background)
			return;

		_pl_background.set_sprite(p_name);
	}

	public void enable_collider_bg(bool p_val)
	{
		if (null == _pl_background)
			return;

		_pl_background.enable_collider(p_val);
	}

	public void view_collect_3d(bool p_val)
	{
		if( _lobby_type != e_lobby_type.lobby_3d ) {
			return;
		}

		if( p_val == true ) {
			singleton._ui_3d_cam.gameObject.SetActive(true);

			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(true);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(false);
				mgr_obj.singleton.view_main_char_info_3d(true);
                mgr_obj.singleton.active_char_ui_info(false);
			}
		} else {
			mgr_loader.singleton.create_lobby_3d();

			singleton._ui_3d_cam.gameObject.SetActive(false);

			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(false);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(true);
				mgr_obj.singleton.view_main_char_info_3d(false);
			}
		}

		// char_model view
		obj_control		self_control = mgr_obj.singleton.get_self_control();
		if( null != self_control ) {
			self_control.set_uichar_3d_team(!p_val);
		}
	}

	public void view_square_3d(bool p_val)
	{
		if( p_val == true ) {
			mgr_loader.singleton.create_square();

			singleton._ui_3d_cam.gameObject.SetActive(true);

			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(true);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(false);
				mgr_obj.singleton.view_main_char_info_3d(true);
                mgr_obj.singleton.active_char_ui_info(false);
			}

            // char_model view
			obj_control		self_control = mgr_obj.singleton.get_self_control();
			if( null != self_control ) {
				self_control.set_active_team(p_val);
			}
		} else {
			mgr_loader.singleton.create_lobby_3d();

			singleton._ui_3d_cam.gameObject.SetActive(false);

			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(false);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(true);
				mgr_obj.singleton.view_main_char_info_3d(false);
			}
		}
	}

	public void view_square(bool p_val)
	{
		if( p_val == true ) {
			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(true);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(false);
				mgr_obj.singleton.view_main_char_info_3d(true);
                mgr_obj.singleton.active_char_ui_info(false);
			}
		} else {
			if( null != mgr_input.singleton ) {
				mgr_input.singleton.set_orbit(false);
			}
			if( null != mgr_obj.singleton ) {
				mgr_obj.singleton.view_hud_char_info(true);
				mgr_obj.singleton.view_main_char_info_3d(false);
			}
		}
		mgr_loader.singleton._db_scene.set_active_render_obj( p_val );

		// char_model view
		obj_control		self_control = mgr_obj.singleton.get_self_control();
		if( null != self_control ) {
			self_control.set_active_team(p_val);
		}
	}

	public void request_lobby_main()
	{
		if( _pl_main != null ) {
			return;
		}

		GameObject		ui_obj = singleton.create_ui(44000000, e_ui_anchor._e_center);

		if( null != ui_obj ) {
			ui_panel_main	pl_cp = ui_obj.GetComponent<ui_panel_main>();
			if( null != pl_cp ) {
				pl_cp.start_panel();
				clear_current_ui_stack();
			}
		}
	}

	public void disappear_lobby_main()
	{
		if( null == _pl_main ) {
			return;
		}
		
		_pl_main.request_finish();
	}
}
