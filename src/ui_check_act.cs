using UnityEngine;

public class ui_check_act : MonoBehaviour 
{
	public int    m_world = -1;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// A false value returns early; a true value does nothing further.
	/// </summary>
	public void on_active( bool p_val )
	{
		if( false == p_val )
			return;
	}
}
