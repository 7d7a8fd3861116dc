/*
 * Shows or hides a button by enabling or disabling its sprite, label, collider, message component
 * and any extra labels and sprites together, without deactivating the GameObject.
 */
using UnityEngine;

public class ui_button_setting : MonoBehaviour
{
	public UISprite m_ui_btn;
	public UILabel m_lbl_btn;
	public Collider m_col_btn;
	public UIButtonMessage m_msg_btn;
	
	public UILabel[] m_lbl_text;
	public UISprite[] m_ui_spr;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void set_active(bool p_value)
	{
		if(null != m_ui_btn)
		{
			m_ui_btn.enabled = p_value;
		}
		
		if(null != m_lbl_btn)
		{
			m_lbl_btn.enabled = p_value;
		}
		
		if(null != m_col_btn)
		{
			m_col_btn.enabled = p_value;
		}
		
		if(null != m_msg_btn)
		{
			m_msg_btn.enabled = p_value;
		}
		
		// Null single references and null array entries are skipped, but the two arrays themselves
		// are iterated without a null check.
		foreach(UILabel _obj_label in m_lbl_text)
		{
			if(null != _obj_label)
			{
				_obj_label.enabled = p_value;
			}
		}
		
		foreach(UISprite _rs in m_ui_spr)
		{
			if(null != _rs)
			{
				_rs.enabled = p_value;
			}
		}
	}
}
