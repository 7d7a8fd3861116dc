using UnityEngine;

/// <summary>
/// Per-platform partner keys; suffix _a is android, _i is ios.
/// </summary>
[System.Serializable]
public class info_ad
{
	// 광고 publisher
	public e_ad_info _e_publisher;

	// android
	public int _app_id_partytrack_a = 0;
	public string _app_key_partytrack_a = string.Empty;

	// ios
	public int _app_id_partytrack_i = 0;
	public string _app_key_partytrack_i = string.Empty;

	// nasmedia. android
	public string _ad_key_nas_a = string.Empty;
	// nasmedia. ios
	public string _ad_key_nas_i = string.Empty;

	// cashslide id.android
	public string _app_id_cashslide_a = string.Empty;

	// tabjoy. android
	public string _id_tabjoy_a = string.Empty;
	// tabjoy. ios
	public string _id_tabjoy_i = string.Empty;
	// tabjoy further configurations. android only
	public string _id_tabjoy_gcm_sender = string.Empty;

	public info_ad()
	{

	}

	public void reset()
	{
		_e_publisher = e_ad_info._none;

		// android
		_app_id_partytrack_a = 0;
		_app_key_partytrack_a = string.Empty;

		// ios
		_app_id_partytrack_i = 0;
		_app_key_partytrack_i = string.Empty;

		// nasmedia. android
		_ad_key_nas_a = string.Empty ;
		// nasmedia. ios
		_ad_key_nas_i = string.Empty;

		// cashslide id.android
		_app_id_cashslide_a = string.Empty;

		// The gcm sender id is not cleared here.
		_id_tabjoy_a = string.Empty;
		_id_tabjoy_i = string.Empty;

	}

	/// <summary>
	/// Copies every key from p_val except the gcm sender id, and takes the publisher from p_e_val
	/// rather than p_val.
	/// </summary>
	public void set(e_ad_info p_e_val, info_ad p_val)
	{
		_e_publisher = p_e_val;

		// android
		_app_id_partytrack_a = p_val._app_id_partytrack_a;
		_app_key_partytrack_a = p_val._app_key_partytrack_a;

		// ios
		_app_id_partytrack_i = p_val._app_id_partytrack_i;
		_app_key_partytrack_i = p_val._app_key_partytrack_i;

		// nasmedia. android
		_ad_key_nas_a = p_val._ad_key_nas_a;
		// nasmedia. ios
		_ad_key_nas_i = p_val._ad_key_nas_i;

		// cashslide id.android
		_app_id_cashslide_a = p_val._app_id_cashslide_a;


		_id_tabjoy_a = p_val._id_tabjoy_a;
		_id_tabjoy_i = p_val._id_tabjoy_i;


	}

}
