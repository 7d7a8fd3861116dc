/*
 * Shows a lobby notice message and dismisses it after a wait. start_panel registers the panel and
 * slides it in with a position tween. Update counts time until fWaitTime, then calls
 * request_finish. end_panel fades the alpha tween and slides the panel away, with finish called
 * when that slide completes.
 */
using System.Collections;

using UnityEngine;

public class ui_panel_notice_lobby : ui_panel_base
{
	public UILabel _lbl_notice;

	private float startTime;
	private float _acc_time;

	public float fWaitTime = 4f;

	public ui_panel_notice_lobby()
	{
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		startTime = Time.time;
	}

	private IEnumerator Loading()
	{
		yield return new WaitForSeconds(fWaitTime);

		Debug.Log("end 0");

		request_finish();
	}
	// Update is called once per frame
	void Update()
	{
		// Unscaled time keeps counting while Time.timeScale is zero, so a paused game still
		// dismisses the notice; with fWaitTime 4, it fires once the total passes 4 seconds.
		_acc_time += Time.unscaledDeltaTime;
		if (fWaitTime < _acc_time)
		{
			request_finish();
		}
	}

	public void InitScene(string msg)
	{
		_lbl_notice.text = msg;
	}

	// tween function
	public void on_finish_scale()
	{
	}

	public override void start_panel()
	{
		int depth = 1190;
		mgr_gui.adjust_depth(this.gameObject, depth);

		if (null != mgr_gui.singleton)
		{
			mgr_gui.singleton._pl_notice_lobby = this;
		}

		// Without both tweens the panel cannot animate, so it finishes at once.
		if (null == m_tw_end_alpha)
		{
			finish();
			return;
		}
		if (null == m_tw_start_scale) 
		{
			finish();
			return;
		}

		start();

		m_tw_end_pos.method = _tw_s_method;
		this.m_tw_end_pos.eventReceiver = this.gameObject;
		this.m_tw_end_pos.callWhenFinished = "start";

		// The tween's original endpoints are saved because end_panel overwrites its from and to.
		_v_from = this.m_tw_end_pos.from;
		_v_to = this.m_tw_end_pos.to;

		this.m_tw_end_pos.ResetToBeginning();
		this.m_tw_end_pos.enabled = true;
	}

	public override void request_finish()
	{
		base.request_finish();
	}

	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish();
			return;
		}
		if (null == m_tw_start_scale)
		{
			finish();
			return;
		}
		
		this.m_tw_end_alpha.from = 0f;
		this.m_tw_end_alpha.to = 1f;

		this.m_tw_end_alpha.ResetToBeginning();
		this.m_tw_end_alpha.enabled = true;

		m_tw_end_pos.method = _tw_e_method;
		this.m_tw_end_pos.eventReceiver = this.gameObject;
		this.m_tw_end_pos.callWhenFinished = "finish";

		this.m_tw_end_pos.from = _v_to;
		// Only y changes to 121 for the exit slide; x and z stay at the entry target.
		this.m_tw_end_pos.to = new Vector3(_v_to.x, 121f, _v_to.z);


		this.m_tw_end_pos.ResetToBeginning();
		this.m_tw_end_pos.enabled = true;
	}

	public override void start()
	{
		base.start();
	}

	public override void finish()
	{
		base.finish();
	}
}
