/*
 * Keeps a shared set of notice-point types, reached through the static singleton that Awake
 * assigns, and answers whether a type, or a content type's group of types, is present.
 * initialize_data_from_user_info fills the set from the user-data reward checks. Each refresh
 * method stores one UI callback and clears the other, so callback__refresh later invokes only the
 * one registered last.
 */
using System.Collections.Generic;
using UnityEngine;

public class mgr_notice_point : MonoBehaviour
{
	public bool				_initialized;
	query_empty				_callback_ui__refresh;
	query_parameters		_callback_ui__refresh_with_parameters;

	static mgr_notice_point	m_singleton;
	public static mgr_notice_point singleton	{ get { return m_singleton; } }

	/// <summary>
	/// Adding a type that is already present, or removing an absent one, leaves the set unchanged.
	/// </summary>
	public HashSet<e_notice_point_type>	_notice_point_set	=
		new HashSet<e_notice_point_type>();

    //--------------------------------------------------------------------------------
    #region MonoBehaviour function.
    void Awake()
	{
		// Each Awake overwrites the static reference, so singleton returns whichever component
		// woke last.
		m_singleton	= this;
    }
    #endregion
    //--------------------------------------------------------------------------------
    #region 외부 참조 접근 함수.
	public void		set_initialized()
	{
		_initialized	= true;
	}
	public void		add_notice_point(e_notice_point_type p_notice_point_type)
	{
		_notice_point_set.Add(p_notice_point_type);
	}
	public void		remove_notice_point(e_notice_point_type p_notice_point_type)
	{
		_notice_point_set.Remove(p_notice_point_type);
	}
	public bool		is_exist_notice_point(e_notice_point_type p_notice_point_type)
	{
		return _notice_point_set.Contains(p_notice_point_type);
	}
	public bool		is_exist_notice_point__with_content_type(e_game_content_type p_game_content_type)
	{
		// 상위 메뉴엔 하나 이상의 콘텐츠에 대한 알림 포인트가 존재한다.

		switch (p_game_content_type)
		{
		// pvp maps to pvp_reward and tpvp maps to tpvp_reward; any other content type falls
		// through to false.
		case e_game_content_type.pvp:
			e_notice_point_type[]	pvp_notice_point_types	= { e_notice_point_type.pvp_reward };

			for (int i=0; i<pvp_notice_point_types.Length; ++i)
				if (is_exist_notice_point(pvp_notice_point_types[i]) == true)	return true;
			break;
		case e_game_content_type.tpvp:
			e_notice_point_type[]	tpvp_notice_point_types	= { e_notice_point_type.tpvp_reward };

			for (int i=0; i<tpvp_notice_point_types.Length; ++i)
				if (is_exist_notice_point(tpvp_notice_point_types[i]) == true)	return true;
			break;
		}
		return false;
	}

	public void		initialize_data_from_user_info()
	{
		if (util_user_data.is_enable_to_get_pvp_reward() == true)		add_notice_point(e_notice_point_type.pvp_reward);
		if (util_user_data.is_enable_to_get_team_pvp_reward() == true)	add_notice_point(e_notice_point_type.tpvp_reward);
	}
	public void		refresh_notice_point_data_from_server_with_mail(bool p_check_mail, query_parameters p_callback__refresh_with_parameters)
	{
		_callback_ui__refresh_with_parameters	= p_callback__refresh_with_parameters;
		_callback_ui__refresh					= null;

		bool	required_pvp_notice	= false;
		bool	required_tpvp_notice	= false;
		// Both notice flags are false here. When p_check_mail is false the callback runs at once
		// with null; when it is true the method returns without calling it.
		if (p_check_mail == false && required_pvp_notice == false && required_tpvp_notice == false)
		{
			_callback_ui__refresh_with_parameters(null);
			return;
		}
	}
	public void		refresh_notice_point_data_from_server(query_empty p_callback_ui__refresh)
	{
		_callback_ui__refresh_with_parameters	= null;
		_callback_ui__refresh					= p_callback_ui__refresh;

		bool	own_mail			= false;
		bool	own_received_mail	= false;
		bool	own_collect_mail	= false;
		// All three mail flags start false, so this branch runs on every call and the UI callback
		// fires synchronously.
		if (own_mail == false && own_received_mail == false && own_collect_mail == false)
		{
			_callback_ui__refresh();
			return;
		}
	}
	public void		callback__refresh(object[] p_parameters)
	{
		// Index 0 must hold a bool and index 1 a lobby refresh response; a false result or a null
		// response skips both callbacks.
		bool result = (bool)p_parameters[0];
		if (result == false) return;

		var response = (FenteRio.packet_lobby_refresh.response)p_parameters[1];
		if (response == null)	return;

		if (_callback_ui__refresh != null)											_callback_ui__refresh();
		if (_callback_ui__refresh_with_parameters != null)							_callback_ui__refresh_with_parameters(p_parameters);
	}
    #endregion
    //--------------------------------------------------------------------------------
}
