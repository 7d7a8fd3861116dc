/*
 * Fills the sound option labels from the string table and mutes or unmutes three mgr_sound
 * channels from the option buttons. Each _1 handler unmutes its channel and saves 0, and each _2
 * handler mutes it and saves 1. Every saved value is therefore 1 exactly when that channel is
 * muted.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_option_sound : MonoBehaviour {

    public List<UIToggle> toggle_set_1;
    public List<UIToggle> toggle_set_2;
	public List<UIToggle> toggle_set_3;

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
	/// Labels 3 to 8 alternate between the same two keys the graphic panel repeats, so all nine
	/// entries of textList must exist.
	/// </summary>
	public void set_text()
	{
		textList [0].text = table_string.singleton.get_string_by_key (60000045);
		textList [1].text = table_string.singleton.get_string_by_key (60000046);
		textList [2].text = table_string.singleton.get_string_by_key (60000047);
		textList [3].text = table_string.singleton.get_string_by_key (60000038);
		textList [4].text = table_string.singleton.get_string_by_key (60000039);
		textList [5].text = table_string.singleton.get_string_by_key (60000038);
		textList [6].text = table_string.singleton.get_string_by_key (60000039);
		textList [7].text = table_string.singleton.get_string_by_key (60000038);
		textList [8].text = table_string.singleton.get_string_by_key (60000039);

	}

	public void on_background_1()
	{
		mgr_sound.singleton.muteBgMusic = false;
		PlayerPrefs.SetInt("backsound2", 0);
		Debug.Log("on_background_1 !!! ");
	}

	public void on_background_2()
	{
		mgr_sound.singleton.muteBgMusic = true;
		PlayerPrefs.SetInt("backsound2", 1);
		Debug.Log("on_background_2 !!! ");
	}

	public void on_effect_1()
	{
		mgr_sound.singleton.muteSfx = false;
		PlayerPrefs.SetInt("effectsound2", 0);
		Debug.Log("on_effect_1 !!! ");
	}

	public void on_effect_2()
	{
		mgr_sound.singleton.muteSfx = true;
		PlayerPrefs.SetInt("effectsound2", 1);
		Debug.Log("on_effect_2 !!! ");
	}

	public void on_character_1()
	{
		mgr_sound.singleton.muteCharSnd = false;
		PlayerPrefs.SetInt("character2", 0);
		Debug.Log("on_character_1 !!! ");
	}

	public void on_character_2()
	{
		mgr_sound.singleton.muteCharSnd = true;
		PlayerPrefs.SetInt("character2", 1);
		Debug.Log("on_character_2 !!! ");
	}

}
