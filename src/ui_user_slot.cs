/*
 * Builds the data and view for a player slot. slot_data reads the avatar id, exp and level from a
 * user_info on first request and caches them, using -1 to mean not read yet. Callers can also
 * preset those fields directly. set_data takes the slot's size from an optional parent widget,
 * resolves the avatar icon through table_avatar and mgr_gui, and writes the level label. The event
 * setters each replace a single NGUI trigger list with one handler.
 */
using UnityEngine;

public class ui_user_slot_base : MonoBehaviour
{
	public class slot_data
	{
		public enum e_data_type
		{
			/// <summary>
			/// none is rejected by set_data after the resize.
			/// </summary>
			none,
			from_user_info,
			from_not_user_info
		}

		public FenteRio.user_info	_user_info;
		public e_data_type		_type;
		public UIWidget			_parent;

		/// <summary>
		/// Fields default to -1 and are filled on first get; a preset value is returned as it
		/// stands.
		/// </summary>
		public int				_delegate_avatar_table_id = -1;
		public int				_exp = -1;
		public int				_level = -1;

		private info_avatar		_info_avatar;

		public int	get_delegate_avatar_table_id()
		{
			if ( -1 == _delegate_avatar_table_id )
			{
				if ( null == _user_info )
				{
					log_reporter.ReportError( "ui_user_slot:get_delegate_avatar_table_id failed. user_info is null." );
					// Returns 0 without caching, so the next call tries again.
					return 0;
				}

				_delegate_avatar_table_id = (int)_user_info._st_player._st_delegate_avatar._ava_idx;
			}

			return _delegate_avatar_table_id;
		}

		public info_avatar get_info_avatar()
		{
			int table_id = get_delegate_avatar_table_id();
			// An id of 0 or less, including the missing-user case, means no avatar and gives null.
			if ( 0 >= table_id )
			{
				log_reporter.ReportError( "There is no delegate avatar." );
				return null;
			}

			_info_avatar = table_avatar.singleton.find_avatar( table_id );
			if ( null == _info_avatar )
			{
				log_reporter.ReportError( "null == _info_avatar. avatar id = " + table_id );
				return null;
			}

			return _info_avatar;
		}

		public int	get_exp()
		{
			if ( -1 == _exp )
			{
				if ( null == _user_info )
				{
					log_reporter.ReportError( "ui_user_slot:get_exp failed. user_info is null." );
					return 0;
				}

				_exp = (int)_user_info._exp;
			}

			return _exp;
		}

		public int get_level()
		{
			if ( -1 == _level )
			{
				// from_user_info ranks from the user's exp through mgr_obj. Any other type reads
				// the _exp field directly, not get_exp, so the caller sets it.
				if ( _type == slot_data.e_data_type.from_user_info )
					_level = mgr_obj.singleton.getRank( _user_info._exp );
				else
					_level = util_user_data.get_user_level_from_exp( _exp );
			}

			return _level;
		}
	}

	public UIWidget         _widget;
	public UISprite         _sprite_bg;
	public UISprite         _sprite_icon;
	public UISprite         _sprite_frame;
	public UILabel          _label_level;
	public BoxCollider      _collider;
	public UIEventTrigger   _event_trigger;

	private info_avatar		_info_avatar;
	private slot_data		_slot_data;

	public void set_data( slot_data p_slot_data )
	{
		_slot_data = p_slot_data;

		// Unity's object-to-bool check: only a live parent widget sets the size.
		if ( _slot_data._parent )
		{
			_widget.width   = _slot_data._parent.width;
			_widget.height  = _slot_data._parent.height;
		}

		if ( slot_data.e_data_type.none == _slot_data._type )
		{
			log_reporter.ReportError( "invalid user slot info type." );
			return;
		}

		_info_avatar = _slot_data.get_info_avatar();

		// A missing avatar keeps the previous icon, but the level is still written.
		if ( null != _info_avatar )
		{
			_sprite_icon.atlas      = mgr_gui.singleton.get_ui_atlas( _info_avatar.info_atlas );
			_sprite_icon.spriteName = _info_avatar.info_icon;
		}

		int level = _slot_data.get_level();

		
		_label_level.text = level.ToString();
	}

	public void set_on_click_event( MonoBehaviour p_target, string p_funcion_name )
	{
		EventDelegate func_evt = new EventDelegate();
		func_evt.Set( p_target, p_funcion_name );

		// Clear followed by Add means each call replaces the previous click handler; press and
		// release below behave the same way.
		_event_trigger.onClick.Clear();
		_event_trigger.onClick.Add( func_evt );
	}

	public void set_on_press_event( MonoBehaviour p_target, string p_funcion_name )
	{
		EventDelegate func_evt = new EventDelegate();
		func_evt.Set( p_target, p_funcion_name );

		_event_trigger.onPress.Clear();
		_event_trigger.onPress.Add( func_evt );
	}

	public void set_on_release_event( MonoBehaviour p_target, string p_funcion_name )
	{
		EventDelegate func_evt = new EventDelegate();
		func_evt.Set( p_target, p_funcion_name );

		_event_trigger.onRelease.Clear();
		_event_trigger.onRelease.Add( func_evt );
	}
}

/// <summary>
/// Default slot variant with nothing added to the base.
/// </summary>
public class ui_user_slot : ui_user_slot_base
{
}
