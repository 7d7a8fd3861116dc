/*
 * Builds a tooltip popup, sizes its background to its text and places it either at the world
 * origin or next to the touch point. initialize stores the parameter and turns on the content
 * container whose index equals the content type. It fills and measures that content's labels,
 * sizes _sprite_msg to them plus a margin and then positions the tooltip. Because positioning
 * reads the sprite size, content has to be set first. show runs a scale tween that calls start
 * when it ends. request_finish_this plays the tween backwards and then calls finish, which clears
 * mgr_gui's tooltip reference and destroys the object a frame later.
 */
using UnityEngine;
using System.Collections;

public class ui_panel_tooltip : MonoBehaviour
{
	#region interface

	/// <summary>
	/// The enum value is cast to int to index _container_content, so the order of the array entries
	/// must follow this enum. avatar has no content code, so its container is turned on without
	/// being sized.
	/// </summary>
	public enum e_content_type
	{
		msg,
		consume_item,
		avatar_evolution_current_avatar,
		avatar_evolution_stone,
		item,
		avatar,
	}

	public enum e_position_type
	{
		center,
		near_point,
	}

	public class parameter
	{
		/// <summary>
		/// The defaults give a plain message placed near the touch point, 2 screen pixels away,
		/// wrapping above 900 width.
		/// </summary>
		public parameter()
		{
			_content_type			= e_content_type.msg;
			_position_type = e_position_type.near_point;
			_msg = "no msg";
			// In near_point placement this is added directly to screen pixel coordinates, moving
			// the tooltip away from the touch point toward the screen center.
			_distance = 2;
			// Labels whose natural width exceeds this are narrowed to it and wrap, growing in
			// height instead.
			_max_width = 900;

			_info_avatar = null;
			_info_consume_item = null;
			_info_item = null;
		}


		public e_content_type _content_type;
		public e_position_type _position_type;

		public string _msg;

		public float _distance;

		public int _max_width;

		public info_avatar _info_avatar;
		public info_consume_item _info_consume_item;
		public info_item _info_item;
	}

    #endregion interface

    /// <summary>
    /// The background is sized to the content plus _margine on each side. set_position__near_point
    /// also uses its size as the tooltip's extent.
    /// </summary>
    public UISprite _sprite_msg;
	/// <summary>
	/// start adds this many seconds to Time.time to set _end_time.
	/// </summary>
	public float _duration;
	public TweenScale _tween_scale;
	public TweenAlpha _tween_alpha_end;

	// content
	public UIWidget[] _container_content;

	public UILabel _label_msg;

	// content - consume_item
	public UILabel _label_consume_item_name;
	public UILabel _label_consume_item_desc;

	// content - avatar_evolution_current_avatar
	public UILabel _label_avatar_evolution_current_avatar_1;
	public UILabel _label_avatar_evolution_current_avatar_2;
	public UILabel _label_avatar_evolution_current_avatar_3;

	// content - avatar_evolution_stone
	public UILabel _label_avatar_evolution_stone_1;
	public UILabel _label_avatar_evolution_stone_2;

	// content - item
	public UILabel _label_item_1;
	public UILabel _label_item_2;
	public UILabel _label_item_3;

	// content - avatar
	public UIWidget _transforminfo__avatar_info;
	public UILabel _label_avatar_name;
	public UILabel _label_avatar_level;
	public UILabel _label_avatar_desc;

	// position
	public Transform _transform__bottom;
	
		
	/// <summary>
	/// start_panel sets this 999 seconds ahead, and start replaces it with Time.time + _duration
	/// once the scale tween finishes.
	/// </summary>
	private float _end_time;
	private bool _is_finish_requested;

	/// <summary>
	/// Added on both sides, so the background is 40 units wider and taller than its content.
	/// </summary>
	private int _margine = 20;

	private int _max_width;

	private parameter _parameter;
	private UIWidget _current_container;

	public void initialize( parameter p_parameter )
	{
		_parameter = p_parameter;

		_max_width = p_parameter._max_width;

		// A content type with no matching array entry throws here, before any content is set.
		_current_container = _container_content[ ( int )p_parameter._content_type ];

		util_common.set_active( _current_container.gameObject, true );

		// Content must be set first, because near-point placement reads the _sprite_msg size that
		// the content code sets.
		set_content();
		set_position();
	}

	private void set_content()
	{
		switch( _parameter._content_type )
		{
			case e_content_type.msg:
				set_content__msg();
				break;
			case e_content_type.consume_item:
				set_content__consume_item();
				break;
			case e_content_type.avatar_evolution_current_avatar:
				set_content__avatar_evolution_current_avatar();
				break;
			case e_content_type.avatar_evolution_stone:
				set_content__avatar_evolution_stone();
				break;
			case e_content_type.item:
				set_content__item();
				break;
			case e_content_type.avatar:
				set_content__avatar();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Each label is first measured at its natural width and wrapped to _max_width only if wider.
	/// For example, a 1200-wide name with max 900 becomes 900 wide and taller. The container takes
	/// the widest label and the summed heights, then the labels are laid out top-down inside it.
	/// The caller must fill _info_item for this content type.
	/// </summary>
	private void set_content__item()
	{
        util_item_slot_info _util_item_slot_info = new util_item_slot_info();
        _util_item_slot_info.set_data__info_item(_parameter._info_item);
        
        // ResizeFreely with width 0 makes ProcessText compute the text's natural width, which the
        // next check compares with _max_width.
        _label_item_1.overflowMethod = UILabel.Overflow.ResizeFreely;
        _label_item_1.width = 0;
        _label_item_1.text = _util_item_slot_info.get_name();
        _label_item_1.ProcessText( false, true );

        if ( _max_width < _label_item_1.width )
        {
            _label_item_1.overflowMethod = UILabel.Overflow.ResizeHeight;
            _label_item_1.width = _max_width;
            _label_item_1.ProcessText(false, true);
        }
     

        _label_item_2.overflowMethod = UILabel.Overflow.ResizeFreely;
        _label_item_2.width = 0;
        _label_item_2.text = _util_item_slot_info.get_weapon_type_string();
        _label_item_2.ProcessText(false, true);

        if (_max_width < _label_item_2.width)
        {
            _label_item_2.overflowMethod = UILabel.Overflow.ResizeHeight;
            _label_item_2.width = _max_width;
            _label_item_2.ProcessText(false, true);
        }

        
        _label_item_3.overflowMethod = UILabel.Overflow.ResizeFreely;
        _label_item_3.width = 0;
        _label_item_3.text = _util_item_slot_info.get_stat();
        _label_item_3.ProcessText(false, true);

        if (_max_width < _label_item_3.width)
        {
            _label_item_3.overflowMethod = UILabel.Overflow.ResizeHeight;
            _label_item_3.width = _max_width;
            _label_item_3.ProcessText(false, true);
        }


       // The height adds two font-size gaps, matching the top anchor offsets below. For example,
       // heights 30, 30 and 60 with font size 24 give 30+30+60+24+24 = 168.
       int _width_max = Mathf.Max(Mathf.Max(_label_item_1.width, _label_item_2.width), _label_item_3.width);
       int _total_height = _label_item_1.height + _label_item_2.height + _label_item_3.height + _label_item_1.fontSize + _label_item_2.fontSize;


       _current_container.width = _width_max;
       _current_container.height = _total_height;

       // With _margine 20, a 300 x 168 container gets a 340 x 208 background.
       _sprite_msg.width = _current_container.width + 2 * _margine;
       _sprite_msg.height = _current_container.height + 2 * _margine;

       
  
		//현재 _container 의 크기 자동으로 맞추는 코드.
        //위치를 내가 계시하니깐, _container 을 0,0 에 셋팅해줘야 한다.
        //pivot을 바꾼후 탑앵커들로 세팅하니깐 잘됨.
      

       //######################################_label_item_name

		_label_item_1.pivot = UIWidget.Pivot.TopLeft;		
		// All labels are set to the shared widest width so that their left edges and wrapping line
		// up. Changing the width can rewrap a label and change its height.
		_label_item_1.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_item_1.width = _width_max;
        _label_item_1.leftAnchor.Set( _current_container.transform, 0f, 0f );
        // Relative value 1 on the top anchor means the container's top edge, so with the TopLeft
        // pivot the first label starts at the container's top-left corner.
        _label_item_1.topAnchor.Set(_current_container.transform, 1f, 0f);
        _label_item_1.transform.localPosition = Vector3.zero;
		_label_item_1.ProcessText( false, true );

        ////######################################_label_item_desc_1
        _label_item_2.pivot = UIWidget.Pivot.TopLeft;
        _label_item_2.overflowMethod = UILabel.Overflow.ResizeHeight;
        _label_item_2.width = _width_max;
        _label_item_2.leftAnchor.Set(_current_container.transform, 0f, 0f);
        // The gap between labels is the upper label's font size, the same amount added to
        // _total_height above.
        _label_item_2.topAnchor.Set(_label_item_1.transform, 0f, - _label_item_1.fontSize);
        _label_item_2.transform.localPosition = Vector3.zero;
        _label_item_2.ProcessText(false, true);

        ////######################################_label_item_desc_2
        _label_item_3.pivot = UIWidget.Pivot.TopLeft;
        _label_item_3.overflowMethod = UILabel.Overflow.ResizeHeight;
        _label_item_3.width = _width_max;
        _label_item_3.leftAnchor.Set(_current_container.transform, 0f, 0f);
        _label_item_3.topAnchor.Set(_label_item_2.transform, 0f, -_label_item_2.fontSize);
        _label_item_3.transform.localPosition = Vector3.zero;
        _label_item_3.ProcessText(false, true);
	}

	/// <summary>
	/// Follows the same measure-then-layout pattern with two labels. The name comes from the string
	/// table via _info_consume_item, so the caller must fill that field for this content type.
	/// </summary>
	private void set_content__avatar_evolution_stone()
	{
		_label_avatar_evolution_stone_1.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_avatar_evolution_stone_1.width = 0;
		_label_avatar_evolution_stone_1.text = table_string.singleton.get_string_by_key( _parameter._info_consume_item.info_name_id );
		_label_avatar_evolution_stone_1.ProcessText( false, true );

		if( _max_width < _label_avatar_evolution_stone_1.width )
		{
			_label_avatar_evolution_stone_1.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_avatar_evolution_stone_1.width = _max_width;
			_label_avatar_evolution_stone_1.ProcessText( false, true );
		}

		_label_avatar_evolution_stone_2.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_avatar_evolution_stone_2.width = 0;
		_label_avatar_evolution_stone_2.text = get_coding_string.common.avatar_evolution_stone_tooltip_2();
		_label_avatar_evolution_stone_2.ProcessText( false, true );

		if( _max_width < _label_avatar_evolution_stone_2.width )
		{
			_label_avatar_evolution_stone_2.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_avatar_evolution_stone_2.width = _max_width;
			_label_avatar_evolution_stone_2.ProcessText( false, true );
		}

		int _width_max = Mathf.Max( _label_avatar_evolution_stone_1.width, _label_avatar_evolution_stone_2.width );
		// With two labels there is one gap, the first label's font size.
		int _total_height = _label_avatar_evolution_stone_1.height + _label_avatar_evolution_stone_2.height + _label_avatar_evolution_stone_1.fontSize;

		_current_container.width = _width_max;
		_current_container.height = _total_height;

		_sprite_msg.width = _current_container.width + 2 * _margine;
		_sprite_msg.height = _current_container.height + 2 * _margine;

		//현재 _container 의 크기 자동으로 맞추는 코드.
		//위치를 내가 계시하니깐, _container 을 0,0 에 셋팅해줘야 한다.
		//pivot을 바꾼후 탑앵커들로 세팅하니깐 잘됨.

		//######################################_label_item_name

		_label_avatar_evolution_stone_1.pivot = UIWidget.Pivot.TopLeft;
		_label_avatar_evolution_stone_1.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_avatar_evolution_stone_1.width = _width_max;
		_label_avatar_evolution_stone_1.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_avatar_evolution_stone_1.topAnchor.Set( _current_container.transform, 1f, 0f );
		_label_avatar_evolution_stone_1.transform.localPosition = Vector3.zero;
		_label_avatar_evolution_stone_1.ProcessText( false, true );

		//######################################_label_item_desc_2
		_label_avatar_evolution_stone_2.pivot = UIWidget.Pivot.TopLeft;
		_label_avatar_evolution_stone_2.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_avatar_evolution_stone_2.width = _width_max;
		_label_avatar_evolution_stone_2.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_avatar_evolution_stone_2.topAnchor.Set( _label_avatar_evolution_stone_1.transform, 0f, -_label_avatar_evolution_stone_1.fontSize );
		_label_avatar_evolution_stone_2.transform.localPosition = Vector3.zero;
		_label_avatar_evolution_stone_2.ProcessText( false, true );
	}

	private void set_content__avatar_evolution_current_avatar()
	{
		_label_avatar_evolution_current_avatar_1.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_avatar_evolution_current_avatar_1.width = 0;
		_label_avatar_evolution_current_avatar_1.text = get_coding_string.common.msg_avatar_evolution_current_avatar_tooltip_1();
		_label_avatar_evolution_current_avatar_1.ProcessText( false, true );

		if( _max_width < _label_avatar_evolution_current_avatar_1.width )
		{
			_label_avatar_evolution_current_avatar_1.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_avatar_evolution_current_avatar_1.width = _max_width;
			_label_avatar_evolution_current_avatar_1.ProcessText( false, true );
		}

		_label_avatar_evolution_current_avatar_2.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_avatar_evolution_current_avatar_2.width = 0;
		_label_avatar_evolution_current_avatar_2.text = get_coding_string.common.msg_avatar_evolution_current_avatar_tooltip_2();
		_label_avatar_evolution_current_avatar_2.ProcessText( false, true );

		if( _max_width < _label_avatar_evolution_current_avatar_2.width )
		{
			_label_avatar_evolution_current_avatar_2.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_avatar_evolution_current_avatar_2.width = _max_width;
			_label_avatar_evolution_current_avatar_2.ProcessText( false, true );
		}

		_label_avatar_evolution_current_avatar_3.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_avatar_evolution_current_avatar_3.width = 0;
		_label_avatar_evolution_current_avatar_3.text = get_coding_string.common.msg_avatar_evolution_current_avatar_tooltip_3();
		_label_avatar_evolution_current_avatar_3.ProcessText( false, true );

		if( _max_width < _label_avatar_evolution_current_avatar_3.width )
		{
			_label_avatar_evolution_current_avatar_3.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_avatar_evolution_current_avatar_3.width = _max_width;
			_label_avatar_evolution_current_avatar_3.ProcessText( false, true );
		}

		int _width_max = Mathf.Max( Mathf.Max( _label_avatar_evolution_current_avatar_1.width, _label_avatar_evolution_current_avatar_2.width ), _label_avatar_evolution_current_avatar_3.width );
		int _total_height = _label_avatar_evolution_current_avatar_1.height + _label_avatar_evolution_current_avatar_2.height + _label_avatar_evolution_current_avatar_3.height +
			_label_avatar_evolution_current_avatar_1.fontSize + _label_avatar_evolution_current_avatar_2.fontSize;

		_current_container.width = _width_max;
		_current_container.height = _total_height;

		_sprite_msg.width = _current_container.width + 2 * _margine;
		_sprite_msg.height = _current_container.height + 2 * _margine;

		//현재 _container 의 크기 자동으로 맞추는 코드.
		//위치를 내가 계시하니깐, _container 을 0,0 에 셋팅해줘야 한다.
		//pivot을 바꾼후 탑앵커들로 세팅하니깐 잘됨.

		//######################################_label_item_name

		_label_avatar_evolution_current_avatar_1.pivot = UIWidget.Pivot.TopLeft;
		_label_avatar_evolution_current_avatar_1.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_avatar_evolution_current_avatar_1.width = _width_max;
		_label_avatar_evolution_current_avatar_1.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_avatar_evolution_current_avatar_1.topAnchor.Set( _current_container.transform, 1f, 0f );
		_label_avatar_evolution_current_avatar_1.transform.localPosition = Vector3.zero;
		_label_avatar_evolution_current_avatar_1.ProcessText( false, true );

		//######################################_label_item_desc_1
		_label_avatar_evolution_current_avatar_2.pivot = UIWidget.Pivot.TopLeft;
		_label_avatar_evolution_current_avatar_2.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_avatar_evolution_current_avatar_2.width = _width_max;
		_label_avatar_evolution_current_avatar_2.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_avatar_evolution_current_avatar_2.topAnchor.Set( _label_avatar_evolution_current_avatar_1.transform, 0f, -_label_avatar_evolution_current_avatar_1.fontSize );
		_label_avatar_evolution_current_avatar_2.transform.localPosition = Vector3.zero;
		_label_avatar_evolution_current_avatar_2.ProcessText( false, true );

		//######################################_label_item_desc_2
		_label_avatar_evolution_current_avatar_3.pivot = UIWidget.Pivot.TopLeft;
		_label_avatar_evolution_current_avatar_3.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_avatar_evolution_current_avatar_3.width = _width_max;
		_label_avatar_evolution_current_avatar_3.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_avatar_evolution_current_avatar_3.topAnchor.Set( _label_avatar_evolution_current_avatar_2.transform, 0f, -_label_avatar_evolution_current_avatar_2.fontSize );
		_label_avatar_evolution_current_avatar_3.transform.localPosition = Vector3.zero;
		_label_avatar_evolution_current_avatar_3.ProcessText( false, true );
	}

	/// <summary>
	/// Uses the same measuring pattern as the other content types. Here the name is top-anchored
	/// and the description bottom-anchored to the container, so the space between them comes from
	/// the name's font size included in the container height. Needs _info_consume_item.
	/// </summary>
	private void set_content__consume_item()
	{
		_label_consume_item_name.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_consume_item_name.width = 0;
		_label_consume_item_name.text = table_string.singleton.get_string_by_key( _parameter._info_consume_item.info_name_id );
		_label_consume_item_name.ProcessText( false, true );

		if( _max_width < _label_consume_item_name.width )
		{
			_label_consume_item_name.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_consume_item_name.width = _max_width;
			_label_consume_item_name.ProcessText( false, true );
		}

		_label_consume_item_desc.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_consume_item_desc.width = 0;
		_label_consume_item_desc.text = util_consume_item.get_stat_string( _parameter._info_consume_item );
		_label_consume_item_desc.ProcessText( false, true );

		if( _max_width < _label_consume_item_desc.width )
		{
			_label_consume_item_desc.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_consume_item_desc.width = _max_width;
			_label_consume_item_desc.ProcessText( false, true );
		}

		int _width_max = Mathf.Max( _label_consume_item_name.width, _label_consume_item_desc.width );
		int _total_height = _label_consume_item_name.height + _label_consume_item_name.fontSize + _label_consume_item_desc.height;

		_current_container.width = _width_max;
		_current_container.height = _total_height;

		//현재 _container 의 크기 자동으로 맞추는 코드.
		//위족을 내가 서정하니깐, _container 을 0,0 에 셋팅해줘야 한다.
		//pivot을 바꾼후 탑앵커들로 세팅하니깐 잘됨.

		//######################################_label_consume_item_name

		_label_consume_item_name.pivot = UIWidget.Pivot.TopLeft;
		_label_consume_item_name.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_consume_item_name.width = _width_max;
		_label_consume_item_name.leftAnchor.Set( _current_container.transform, 0f, 0f );
		_label_consume_item_name.topAnchor.Set( _current_container.transform, 1f, 0f );
		_label_consume_item_name.transform.localPosition = Vector3.zero;
		_label_consume_item_name.ProcessText( false, true );

		//######################################_label_consume_item_desc

		_label_consume_item_desc.pivot = UIWidget.Pivot.BottomLeft;
		_label_consume_item_desc.overflowMethod = UILabel.Overflow.ResizeHeight;
		_label_consume_item_desc.width = _width_max;
		_label_consume_item_desc.leftAnchor.Set( _current_container.transform, 0f, 0f );
		// Relative value 0 on the bottom anchor means the container's bottom edge, so with the
		// BottomLeft pivot the description sits flush at the bottom.
		_label_consume_item_desc.bottomAnchor.Set( _current_container.transform, 0f, 0f );
		_label_consume_item_desc.transform.localPosition = Vector3.zero;
		_label_consume_item_desc.ProcessText( false, true );

		// The background is sized after layout here. It uses the same container size set above, so
		// the result matches the other content types.
		_sprite_msg.width = _current_container.width + 2 * _margine;
		_sprite_msg.height = _current_container.height + 2 * _margine;
	}

	private void set_content__msg()
	{
		// Like the other contents, this one resets the width to zero and re-measures
		// before comparing with _max_width.
		_label_msg.overflowMethod = UILabel.Overflow.ResizeFreely;
		_label_msg.width = 0;
		_label_msg.text = _parameter._msg;
		_label_msg.ProcessText( false, true );

		if( _max_width < _label_msg.width )
		{
			_label_msg.overflowMethod = UILabel.Overflow.ResizeHeight;
			_label_msg.width = _max_width;
			_label_msg.ProcessText( false, true );
		}

		// Message content has no container resize, so the background is sized from the label
		// itself.
		_sprite_msg.width = _label_msg.width + 2 * _margine;
		_sprite_msg.height = _label_msg.height + 2 * _margine;
	}

    private void set_content__avatar()
    {
  
    }

	private void set_position()
	{
		switch( _parameter._position_type )
		{
			case e_position_type.center:
				set_position__center();
				break;
			case e_position_type.near_point:
				set_position__near_point( _parameter._distance );
				break;
			default:
				break;
		}
	}

	private void set_position__center()
	{
		// This sets the world position, not a screen position, so it places the tooltip at the
		// world origin.
		transform.position = Vector3.zero;
	}

	/// <summary>
	/// Places the tooltip beside the touch point on the side facing the screen center. The sprite
	/// size is scaled by the ratio of the screen to 1280 x 720 to get half extents in screen
	/// pixels. The point is moved p_distance toward the center, then the tooltip center is pushed
	/// further along that same line until its edge clears the point.
	/// </summary>
	private void set_position__near_point( float p_distance )
	{
		Vector3 _touch_point = Vector3.zero;
		mgr_input.singleton.get_touch_screen_position( out _touch_point );

		Vector3 _screen_center = new Vector3( 0.5f * Screen.width, 0.5f * Screen.height, 0 );

		float _ratio_width = ( float )Screen.width / 1280f;
		float _ratio_height = ( float )Screen.height / 720f;

		float _half_width = 0.5f * _ratio_width * _sprite_msg.width;
		float _half_height = 0.5f * _ratio_height * _sprite_msg.height;

		Vector3 _position = _touch_point;
		Vector3 _attach_point = Vector3.zero;

		//포인트가 중앙 위다.
		if( _touch_point.x == _screen_center.x )
		{
			_position.x = _touch_point.x;
			_position.y = p_distance + _half_height;
		}
		//포인트가 중앙 우다.
		else if( _touch_point.y == _screen_center.y )
		{
			_position.x = p_distance + _half_width;
			_position.y = _touch_point.y;
		}
		else
		{
			// For example, on a 1280 x 720 screen a touch point at (240, 60) gives a line to the
			// center of slope 300/400 = 0.75. A 240 x 80 sprite gives half extents of 120 x 40 and
			// a tooltip slope of 40/120 = 0.33.
			float _abs_tangent = Mathf.Abs( ( _screen_center.y - _touch_point.y ) / ( _screen_center.x - _touch_point.x ) );
			float _abs_tooltip_tangent = Mathf.Abs( _half_height / _half_width );

			Vector3 _screen_center_to_point = _screen_center - _touch_point;
			_screen_center_to_point.Normalize();

			// 예시를 들어 3,4,5로, scale을 곱해서 tooltip을 붙일 초기 위치를 잡는다.
			float _sign_x = _screen_center_to_point.x < 0 ? -1 : 1;
			float _sign_y = _screen_center_to_point.y < 0 ? -1 : 1;

			_attach_point = _touch_point + p_distance * _screen_center_to_point;
			//3이 긴 경사면이냐 4가 긴 경사면이냐.
			if( _abs_tangent > _abs_tooltip_tangent )
			{
				_position.x = _attach_point.x + _sign_x * _half_height * ( 1 / _abs_tangent );
				_position.y = _attach_point.y + _sign_y * _half_height;
			}
			else
			{
				// A shallower line moves the tooltip by its half width horizontally and by half
				// width × tangent vertically, keeping the offset on the line toward the center.
				_position.x = _attach_point.x + _sign_x * _half_width;
				_position.y = _attach_point.y + _sign_y * _half_width * _abs_tangent;
			}
		}

		// The screen position is converted to world space with mgr_gui's source camera.
		transform.position = mgr_gui.singleton.m_lst_source_cam.ScreenToWorldPoint( _position );
	}

	/// <summary>
	/// The far end time covers the scale-in tween. When the tween finishes it sends "start" to this
	/// object. Without a scale tween, the method reports an error and returns, so the tooltip is
	/// never animated in.
	/// </summary>
	public void start_panel()
	{
		_end_time = Time.time + 999;

		if( null == _tween_scale )
		{
			log_reporter.ReportError( "_start_tween_scale is null." );
			return;
		}
		_tween_scale.eventReceiver = gameObject;
		_tween_scale.callWhenFinished = "start";
		_tween_scale.ResetToBeginning();
		_tween_scale.enabled = true;
	}

	/// <summary>
	/// Called by name when the scale-in tween finishes, as set in start_panel.
	/// </summary>
	public void start()
	{
		_end_time = Time.time + _duration;
	}

	/// <summary>
	/// Called by name when the reversed scale tween from request_finish_this finishes. mgr_gui's
	/// tooltip reference is cleared at once, while the object is destroyed one frame later.
	/// </summary>
	public void finish()
	{
		_tween_scale.enabled = false;

		mgr_gui.singleton._panel_tooltip = null;
		StartCoroutine( coroutine__finish() );
	}

	private IEnumerator coroutine__finish()
	{
		// The object is destroyed on the frame after finish rather than inside the call itself.
		yield return null;
		DestroyImmediate( gameObject );
	}

	private void Update()
	{
	}

	//! puts the tooltip under p_parent (the panel of the pressed control)
	public void set_parent( Transform p_parent )
	{
		util_common.set_parent( p_parent, transform );
	}

	//! places the tooltip on p_target
	public void set_anchor( Transform p_target )
	{
		transform.position = p_target.position;
	}

	/// <summary>
	/// initialize must run before this, because the tween only animates the content and position
	/// already set.
	/// </summary>
	public void show()
	{
		start_panel();
	}

	/// <summary>
	/// Reuses the same scale tween backwards and retargets its finish message to "finish", while
	/// the end alpha tween plays at the same time.
	/// </summary>
	public void request_finish_this()
	{
		_tween_scale.eventReceiver = gameObject;
		_tween_scale.callWhenFinished = "finish";
		_tween_scale.PlayReverse();
		_tween_alpha_end.enabled = true;
		_tween_alpha_end.Play();

		_is_finish_requested = true;
	}
}
