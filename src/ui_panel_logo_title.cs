/*
 * Plays up to three intro tweens in a fixed order (market, publisher, develop), skipping any that
 * are unassigned, then loads the main scene additively and removes the intro root. start picks the
 * first assigned tween and gives it the name of the method to call back; each finish_ method hides
 * its tween and starts the next one. If no tween is left, _b_check makes Update wait _t_hold
 * seconds before request_restart, while finish_develop restarts at once. Once the async load is
 * done, Update calls finish and destroys _root.
 */
using UnityEngine;
using System.Collections;

public class ui_panel_logo_title : ui_panel_base
{
	public float				_t_cur = 0f;
	/// <summary>
	/// Seconds Update waits after _b_check is set; with the default 2, the load starts on the first
	/// frame after more than 2 seconds have built up.
	/// </summary>
	public float				_t_hold = 2f;

	public bool					_b_check = false;
	public ui_tw_base			_ui_tw_market;
	public ui_tw_base			_ui_tw_publisher;
	public ui_tw_base			_ui_tw_develop;

	EventDelegate				_evt_finish = new EventDelegate();

	public string				_app_id_cashslide = string.Empty;

	public AsyncOperation		_async_op = null;

	public GameObject			_root;

	bool						_b_complete = false;

	void Awake()
	{
	}
	
	void Start()
	{
		start();
	}

	void Update()
	{
		if( _b_complete )
		{
			finish();
			Object.DestroyObject( _root );
			return;
		}

		if( false == _b_check )
		{
			return;
		}

		_t_cur += Time.deltaTime;
		if( _t_cur <= _t_hold )
		{
			return;
		}
		// Cleared before the restart so the timer path starts the scene load only once.
		_b_check = false;

		request_restart();
	}

	public void finish_market()
	{
		string function = string.Empty;
		ui_tw_base base_ui = null;

		if( null != _ui_tw_market )
		{
			_ui_tw_market.gameObject.SetActive( false );
		}

		if( null == _ui_tw_publisher )
		{
			if( null == _ui_tw_develop )
			{
				_b_check = true;
			}
			else
			{
				base_ui = _ui_tw_develop;
				function = "finish_develop";
			}
		}
		else
		{
			base_ui = _ui_tw_publisher;
			function = "finish_publisher";
		}

		if( null != base_ui )
		{
			base_ui.set_callback_start( 0, this, function );
			base_ui.start_ui();
		}
	}

	public void finish_publisher()
	{
		string function = string.Empty;
		ui_tw_base base_ui = null;

		if( null != _ui_tw_publisher )
		{
			_ui_tw_publisher.gameObject.SetActive( false );
		}
		
		if( null == _ui_tw_develop )
		{
			_b_check = true;
		}
		else
		{
			base_ui = _ui_tw_develop;
			function = "finish_develop";
		}
		

		if( null != base_ui )
		{
			base_ui.set_callback_start( 0, this, function );
			base_ui.start_ui();
		}
	}

	public void finish_develop()
	{
		if( null != _ui_tw_develop )
		{
			_ui_tw_develop.gameObject.SetActive( false );
			request_restart();
		}
		else
		{
			_b_check = true;
		}
	}

	public void request_restart()
	{
		StartCoroutine( load_scene_start() );
	}

	public IEnumerator load_scene_start()
	{
		_b_complete = false;

		_async_op = Application.LoadLevelAdditiveAsync( "monsterhunter" );
		// Polls the async operation once per frame; _b_complete is raised only after isDone, and
		// Update reacts to it on a later frame.
		while( false == _async_op.isDone )
		{
			yield return 0;
		}

		_async_op = null;
		_b_complete = true;
		yield return 0;
	}


	public override void end_panel()
	{
	}

	public override void start_panel()
	{
	}

	public override void start()
	{
		string function = string.Empty;
		ui_tw_base base_ui = null;

		if( null == _ui_tw_market )
		{
			if( null == _ui_tw_publisher )
			{
				if( null == _ui_tw_develop )
				{
					_b_check = true;
				}
				else
				{
					base_ui = _ui_tw_develop;
					function = "finish_develop";
				}
			}
			else
			{
				base_ui = _ui_tw_publisher;
				function = "finish_publisher";
			}
		}
		else
		{
			base_ui = _ui_tw_market;
			function = "finish_market";
		}

		if( null != base_ui)
		{
			base_ui.set_callback_start( 0, this, function );
			base_ui.start_ui();
		}

		base.start();
	}

	public override void request_finish()
	{
	}

	public override void finish()
	{
		base.finish();
	}

}
