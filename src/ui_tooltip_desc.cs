/*
 * Fills the name and description labels of a tooltip panel; lbl_title is not written here.
 */
using UnityEngine;

public class ui_tooltip_desc : MonoBehaviour {
	public UILabel lbl_title;
	public UILabel lbl_name;
	public UILabel lbl_desc;

	void Awake () {
	
	}
	void Start () {
	
	}

	void Update () {
	
	}
	public void InitUnit(string p_name, string p_desc)
	{
		lbl_name.text = p_name;
		lbl_desc.text = p_desc;
	}
}
