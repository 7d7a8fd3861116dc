using System.Collections;
using UnityEngine;
using Lidgren.Network;

/// <summary>
/// The user behind a character control: ids, names, gold and coin from the servers, and the profile
/// picture downloaded from _profile_image_url. write and read carry the ids and names only (a team's
/// data, obj_control.get_data and read); copy takes the rest as well.
/// </summary>
public class storage_user
{
	public int _id = 0;
	public string _aid = string.Empty;
	public string _account_name = string.Empty;
	public string _nickname = string.Empty;
	public string _profile_image_url = string.Empty;
	public ulong _gold = 0;
	public ulong _coin = 0;

	public Texture2D _dw_tx_event = null;
	public bool _b_complete = false;
	public bool _b_error = false;

	public void copy(storage_user p_user)
	{
		_id = p_user._id;
		_aid = p_user._aid;
		_account_name = p_user._account_name;
		_nickname = p_user._nickname;
		_profile_image_url = p_user._profile_image_url;
		_gold = p_user._gold;
		_coin = p_user._coin;

		_dw_tx_event = p_user._dw_tx_event;
		_b_complete = p_user._b_complete;
		_b_error = p_user._b_error;
	}

	public void write(NetOutgoingMessage p_om)
	{
		p_om.Write(_id);
		p_om.Write(_aid);
		p_om.Write(_account_name);
		p_om.Write(_nickname);
		p_om.Write(_profile_image_url);
	}

	public void read(NetIncomingMessage p_im)
	{
		_id = p_im.ReadInt32();
		_aid = p_im.ReadString();
		_account_name = p_im.ReadString();
		_nickname = p_im.ReadString();
		_profile_image_url = p_im.ReadString();
	}

	/// <summary>
	/// Coroutine, as login_info._download: _b_complete stays false when the URL is empty or the
	/// download fails, and _b_error tells the failure.
	/// </summary>
	public IEnumerator _download()
	{
		if (string.IsNullOrEmpty(_profile_image_url))
		{
			yield break;
		}
		WWW www = new WWW(_profile_image_url);
		yield return www;
		if (www.error != null)
		{
			_b_error = true;
		}
		if (!_b_error && www.texture != null)
		{
			_dw_tx_event = www.texture;
			_b_complete = true;
		}
		www.Dispose();
	}
}
