/*
 * Fills the graphic option panel's labels from the string table and applies each option button's
 * choice at once, saving it in PlayerPrefs. The frame-rate buttons set Application.targetFrameRate
 * and encode three levels in two PlayerPrefs flags. The other buttons set a display flag on
 * mgr_gui and save it under a key ending in 2. Start runs set_text once, so textList must hold at
 * least 19 labels, in the order set_text indexes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_option_graphic : MonoBehaviour {

    public List<UIToggle> toggle_set_1;
    public List<UIToggle> toggle_set_2;
	public List<UIToggle> toggle_set_3;
	public List<UIToggle> toggle_set_4;
	public List<UIToggle> toggle_set_5;
	public List<UIToggle> toggle_set_6;

	public List<UILabel> textList;

	// Use this for initialization
	void Awake () {
	}

	void Start () {

		set_text ();
	}

	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Labels 11 to 18 alternate between the same two keys, so four rows share one pair of texts.
	/// </summary>
	public void set_text()
	{
		textList [0].text = table_string.singleton.get_string_by_key (60000032);
		textList [1].text = table_string.singleton.get_string_by_key (60000033);
		textList [2].text = table_string.singleton.get_string_by_key (60000034);
		textList [3].text = table_string.singleton.get_string_by_key (60000035);
		textList [4].text = table_string.singleton.get_string_by_key (60000036);
		textList [5].text = table_string.singleton.get_string_by_key (60000037);
		textList [6].text = table_string.singleton.get_string_by_key (60000042);
		textList [7].text = table_string.singleton.get_string_by_key (60000043);
		textList [8].text = table_string.singleton.get_string_by_key (60000044);
		textList [9].text = table_string.singleton.get_string_by_key (60000040);
		textList [10].text = table_string.singleton.get_string_by_key (60000041);
		textList [11].text = table_string.singleton.get_string_by_key (60000038);
		textList [12].text = table_string.singleton.get_string_by_key (60000039);
		textList [13].text = table_string.singleton.get_string_by_key (60000038);
		textList [14].text = table_string.singleton.get_string_by_key (60000039);
		textList [15].text = table_string.singleton.get_string_by_key (60000038);
		textList [16].text = table_string.singleton.get_string_by_key (60000039);
		textList [17].text = table_string.singleton.get_string_by_key (60000038);
		textList [18].text = table_string.singleton.get_string_by_key (60000039);

	}

	public void on_graphic_1()
	{
		// The three levels map to graphic1/graphic2 as 1/0 at 80 fps, 0/1 at 40 fps and 0/0 at 20
		// fps. Both flags are written on every call, so at most one of them is ever 1.
		Application.targetFrameRate = 80;
		PlayerPrefs.SetInt("graphic1", 1);
		PlayerPrefs.SetInt("graphic2", 0);
		Debug.Log("on_graphic_1 !!! ");
	}

	public void on_graphic_2()
	{
		Application.targetFrameRate = 40;
		PlayerPrefs.SetInt("graphic1", 0);
		PlayerPrefs.SetInt("graphic2", 1);
		Debug.Log("on_graphic_2 !!! ");
	}

	public void on_graphic_3()
	{
		Application.targetFrameRate = 20;
		PlayerPrefs.SetInt("graphic1", 0);
		PlayerPrefs.SetInt("graphic2", 0);
		Debug.Log("on_graphic_3 !!! ");
	}

	/// <summary>
	/// In each of these pairs the first handler turns its mgr_gui flag on and saves 0, and the
	/// second turns it off and saves 1.
	/// </summary>
	public void on_effect_1()
	{
		mgr_gui.singleton._b_opt_effect = true;
		PlayerPrefs.SetInt("effect2", 0);
		Debug.Log("on_effect_1 !!! ");
	}

	public void on_effect_2()
	{
		mgr_gui.singleton._b_opt_effect = false;
		PlayerPrefs.SetInt("effect2", 1);
		Debug.Log("on_effect_2 !!! ");
	}

	public void on_window_1()
	{
		mgr_gui.singleton._b_opt_scrffect = true;
		PlayerPrefs.SetInt("window2", 0);
		Debug.Log("on_window_1 !!! ");
	}

	public void on_window_2()
	{
		mgr_gui.singleton._b_opt_scrffect = false;
		PlayerPrefs.SetInt("window2", 1);
		Debug.Log("on_window_2 !!! ");
	}

	public void on_demage_1()
	{
		mgr_gui.singleton._b_opt_demage = true;
		PlayerPrefs.SetInt("demage2", 0);
		Debug.Log("on_demage_1 !!! ");
	}

	public void on_demage_2()
	{
		mgr_gui.singleton._b_opt_demage = false;
		PlayerPrefs.SetInt("demage2", 1);
		Debug.Log("on_demage_2 !!! ");
	}

	public void on_hp_1()
	{
		mgr_gui.singleton._b_opt_hp = true;
		PlayerPrefs.SetInt("hp2", 0);
		Debug.Log("on_hp_1 !!! ");
	}

	public void on_hp_2()
	{
		mgr_gui.singleton._b_opt_hp = false;
		PlayerPrefs.SetInt("hp2", 1);
		Debug.Log("on_hp_2 !!! ");
	}

	/// <summary>
	/// This pair runs the other way: the first handler turns _b_opt_buff_icn off and saves 1, and
	/// the second turns it on and saves 0.
	/// </summary>
	public void on_buff_1()
	{
		mgr_gui.singleton._b_opt_buff_icn = false;
		PlayerPrefs.SetInt("buff2", 1);
		Debug.Log("on_buff_1 !!! ");
	}

	public void on_buff_2()
	{
		mgr_gui.singleton._b_opt_buff_icn = true;
		PlayerPrefs.SetInt("buff2", 0);
		Debug.Log("on_buff_2 !!! ");
	}
}
