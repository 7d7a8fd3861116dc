/*
 * Holds the inspector-assigned UI parts of a patch progress display (label, tip, slider) together
 * with patch state flags and a list of patch_info. destroy_ui removes the processor UI object; the
 * two patch coroutines each yield one frame and end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mgr_downloader : MonoBehaviour
{
	public GameObject		m_ui_processer;
	public UILabel			m_lbl_progress;
	public string			m_str_progress		= string.Empty;
	public UILabel			m_lbl_tip;
	public string			m_str_tip			= string.Empty;
	public UISlider			m_sl_bar;

	public bool				_b_check			= false;
	public bool				_b_load_patch		= false;
	public bool				_b_complete			= false;

	public string			_url_info			= "http://203.0.113.19/qualalio/android_internal/patch_info.xml";

	public List<patch_info>	_lst_patch_info		= new List<patch_info>();

	public float			_hold_time			= 5.0f;
	public float			_cur_time			= 5.0f;

	private void Awake()
	{
		
	}
	// Use this for initialization
	private void Start()
	{
	}

	private void cancle_download()
	{

	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void destroy_ui()
	{
		if (null != m_ui_processer)
		{
			// Skipped when no processor object is assigned.
			GameObject.DestroyObject(m_ui_processer);
		}
	}

	public IEnumerator patch_file(string _patch_info_url)
	{
		// Yields a single frame, then finishes; the URL argument is not read.
		yield return 0;
	}

	public IEnumerator patch_file_pc()
	{
		yield return 0;
	}
}
