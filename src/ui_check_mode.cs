using UnityEngine;

public class ui_check_mode : MonoBehaviour 
{
	public e_zone_mode				m_mode = e_zone_mode.e_invalid;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Unchecked events return early; a checked one does nothing further.
	/// </summary>
	public void on_check_mode( bool p_val )
	{
		if( false == p_val )
			return;
	}
}
