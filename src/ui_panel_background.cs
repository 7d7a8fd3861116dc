/*
 * Background panel that fades in on Start, fades out on end_panel, and turns drags on it into
 * orbit-camera rotation. Start fetches the orbit camera from the loader's camera holder and the
 * enclosing UIRoot for pixel scaling; OnPress records whether a touch is held and OnDrag acts only
 * while it is. Both fades use the base class's alpha tweens and call start or finish by name when
 * done, calling them directly when no tween is set.
 */
using UnityEngine;

public class ui_panel_background : ui_panel_base
{
	public TweenAlpha			m_tw_publisher;
	public TweenScale			m_tw_scale_co;
	public TweenAlpha			m_tw_alpha_co;
	public TweenPosition		m_tw_pos_co;
	public float				m_hold_time = 2.0f;

	public bool					m_b_check_kakao;
	public float				m_cur_time;
	public bool					m_time_check;

	public UISprite _spr_bg;
	public Collider _col;
	bool _b_press;
	public pr_camera _orbit_cam;
	private UIRoot mRoot;

	// Use this for initialization
	void				Awake ()
	{
	}
	
	void				Start ()
	{
		start_panel();
		if( mgr_loader.singleton != null )
		{
			dh_camera dh = mgr_loader.singleton._dh_cam;
			if( null != dh )
			{
				_orbit_cam = dh._orbit_cam;
			}
		}

		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}
	
	void				Update ()
	{
	}

	public void					set_sprite( string p_name )
	{
		if( null == _spr_bg )
		{
			return;
		}
		_spr_bg.spriteName = p_name;
	}

	public void					set_active_bg( bool p_b_val )
	{
		if( null == _spr_bg )
		{
			return;
		}
		_spr_bg.enabled = p_b_val;
	}

	public void					enable_collider( bool p_val )
	{
		if( null == _col )
		{
			return;
		}
		if( _col.enabled != p_val )
		{
			_col.enabled = p_val;
		}
	}

	void OnPress( bool isPressed )
	{
		_b_press = isPressed;
	}
	void OnDrag( Vector2 delta )
	{
		if( null == _orbit_cam )
		{
			return;
		}
		if( !_b_press )
		{
			return;
		}

		// A drag that moves the camera stops NGUI from also reporting a click when the touch is
		// released.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		
		if( mRoot != null )
		{
			// Converts the screen-pixel delta to UI units so drag speed is consistent across
			// resolutions.
			delta *= mRoot.pixelSizeAdjustment;
		}
		
		if( Mathf.Abs( delta.x ) > 0f )
		{
			// Velocity is replaced, not accumulated: with xSpeed 10 and delta.x 5 it becomes 10 *
			// 5 * 0.02 = 1.0.
			_orbit_cam.velocityX = 0f;
			_orbit_cam.velocityX += _orbit_cam.xSpeed * delta.x * 0.02f;
			_orbit_cam.reset_shake();
		}
		if( Mathf.Abs( delta.y ) > 0f )
		{
			_orbit_cam.velocityY = 0f;
			_orbit_cam.velocityY += _orbit_cam.ySpeed * delta.y * 0.02f;
			_orbit_cam.reset_shake();
		}
	}

	public override void	start_panel()
	{
		if( null != _spr_bg )
		{
			_spr_bg.enabled = true;
		}

		if( null == m_tw_alpha )
		{
			start();
			return;
		}
		m_tw_alpha.eventReceiver = gameObject;
		m_tw_alpha.callWhenFinished = "start";
		m_tw_alpha.from = 0f;
		m_tw_alpha.to = 1f;
		m_tw_alpha.ResetToBeginning();
		m_tw_alpha.enabled = true;
	}

	public override void	start()
	{
		// Set once the fade-in finishes and start is reached.
		m_time_check = true;

		base.start ();
	}
	
	public override void	request_finish()
	{
		base.request_finish ();
	}

	public override void	end_panel()
	{
		if( null == m_tw_end_alpha )
		{
			finish();
			return;
		}
		m_tw_end_alpha.eventReceiver = gameObject;
		m_tw_end_alpha.callWhenFinished = "finish";
		m_tw_end_alpha.from = 1f;
		m_tw_end_alpha.to = 0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
	}
	
	/// <summary>
	/// Runs when the fade-out ends, or directly without a tween, and hides the background sprite.
	/// </summary>
	public override void	finish()
	{
		if( null != _spr_bg )
		{
			_spr_bg.enabled = false;
		}
	}
}
