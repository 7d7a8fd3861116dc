/*
 * Parses comma-separated text into community records by position; the login form carries the event
 * name first. Fields that apply_data does not cover, such as rank and the flag fields, are not set
 * here.
 */
using System;
using UnityEngine;
using Lidgren.Network;

public class community_fri_info
{
	public int _index;
	public string _id;
	public string _nickname;
	public string _profile_image_url;
	public int _supported_device;
	public int _message_blocked;
	public int _rank_point;
	public int _rank;
	public bool _b_app_friend;
	public int _user_id;
	
	public bool _b_self;

	public bool _b_block_game_msg;
	public bool _b_send_stamina;
	public bool _b_send_invite;
	public bool _b_create_list;
	public community_fri_info () {}
	public void apply_data(string p_data)
	{
		// Needs at least five fields in the order id, nickname, image URL, device,
		// message-blocked. Fewer throws IndexOutOfRangeException, and a non-numeric number field
		// becomes 0 through int.TryParse.
		string[] _splite = p_data.Split(","[0]);
		_id = _splite[0];
		_nickname = _splite[1];
		_profile_image_url = _splite[2];
		int.TryParse(_splite[3], out _supported_device);
		int.TryParse(_splite[4], out _message_blocked);
	}
}
public class community_msg
{
	public string _event;

	public community_msg () {}
	public virtual void apply_data(string p_data){}
}
public class community_login : community_msg
{
	public string _id;
	public string _nickname;
	public string _profile_image_url;
	public string _hashed_talk_id;
	public int _message_blocked;
	public community_login () {}
	
	// Utility Func
	public override void apply_data(string p_data)
	{
		// Same layout shifted by one: field 0 is the event, so six fields are required.
		string[] _splite = p_data.Split(","[0]);
		_event = _splite[0];
		_id = _splite[1];
		_nickname = _splite[2];
		_profile_image_url = _splite[3];
		_hashed_talk_id = _splite[4];
		int.TryParse(_splite[5], out _message_blocked);
	}
}
