using UnityEngine;

/// <summary>
/// Previous/next paging buttons for the multiplayer list; the handlers have empty bodies.
/// </summary>
public class ui_list_multi_pre_next : MonoBehaviour 
{
	public ui_button_setting                    m_btn_pre;
	public ui_button_setting                    m_btn_next;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void calc_info()
	{

	}

	public void on_btn_pre()
	{

	}

	public void on_btn_next()
	{

	}
}
