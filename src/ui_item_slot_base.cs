/*
 * Draws one item slot of a list: background, icon, frame, grade stars, enchant step, quantity, dim
 * and selected markers, and the labels giving why a weapon can't be picked. A util_item_slot_info
 * arrives through set_data, set_data__by_object, set_coin_data or set_cash_data. initialize first
 * resets the widgets, then each update_ui__ step reads that one stored info to set its widgets.
 * Click, press and release handlers are bound by target and method name from the info. The
 * selected marker is polled in Update rather than set on data change. Star sprites are borrowed
 * from mgr_gui and handed back through finalize.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ZENVOVIA;

//==================================================
// note : 슬롯에 표시해야하는 정보(셀 데이터 인터페이스 성격)
//==================================================
public class ui_item_slot_base : MonoBehaviour
{
    public UIWidget _widget;

    [SerializeField] public UISprite _sprite_bg;
    [SerializeField] public UISprite _sprite_icon;
    [SerializeField] public UISprite _sprite_frame;
    [SerializeField] public UIWidget _transforminfo_stars;
    [SerializeField] public UILabel _label_enchant_step;
    [SerializeField] public UIDragScrollView _drag_scroll_view;
    [SerializeField] public UIEventTrigger _event_trigger;
    [SerializeField] public BoxCollider _collider;
    // object 배리에이션
    [SerializeField] public UISprite _sprite_selected;
    [SerializeField] public UILabel _lbl_value;
    [SerializeField] public UISprite _sprite_dim; // equip 아이템 중 장착 대상에 대하여 금지 표시
    [SerializeField] public UISprite _sprite_plus; // 장착 대상은 아니지만 강화/승급용인경우 사용가능한 표시
    [SerializeField] public UISprite _sprite_dim_for_equip; // 강화/승급중일때 슬롯 dim
    [SerializeField] public UILabel _label_equip_info;
    [SerializeField] public UILabel _label_unselectable_desc;
    [SerializeField] public UILabel _label_unselectable_reason;
    [SerializeField] public UIWidget _content_notice_effect;

    public bool _b_direct_atl;

    private util_item_slot_info _item_slot_info;
    /// <summary>
    /// Holds the star sprites currently borrowed from mgr_gui. They are returned before new ones
    /// are taken in update_ui__grade__item, and again in finalize.
    /// </summary>
    private List<UISprite> _star_sprite_list = new List<UISprite>();
    /// <summary>
    /// Holds the last selection state drawn. Null means nothing has been drawn yet, which forces
    /// the next Update to set the marker; initialize resets it so that a reused slot redraws its
    /// marker for the new data.
    /// </summary>
    private System.Nullable<bool> _prev_selected;
    private util_sprit.load_info _sprite_load_info;


    /// <summary>
    /// Hides every optional widget before new data is applied, so a slot reused by a scrolling list
    /// shows nothing left over from its previous item. The optional labels are null-checked, so a
    /// prefab may leave them unassigned.
    /// </summary>
    private void initialize()
    {
        _prev_selected = null;
        _sprite_frame.color = Color.white;
        update_ui__set_active__plus_related_object( false, false );
        util_common.set_active_force( _transforminfo_stars.gameObject, false );

        if( null != _label_enchant_step )
            util_common.set_active_force( _label_enchant_step.gameObject, false );

        if( null != _lbl_value )
            util_common.set_active_force( _lbl_value.gameObject, false );

        if( null != _label_equip_info )
            util_common.set_active_force( _label_equip_info.gameObject, false );

        if( null != _label_unselectable_desc )
            util_common.set_active_force( _label_unselectable_desc.gameObject, false );

        if( null != _label_unselectable_reason )
            util_common.set_active_force( _label_unselectable_reason.gameObject, false );
    }

    //----------
    public void finalize()
    {
        // 별 등급 아이콘 반환
        mgr_gui.singleton.return_star_sprite( ref _star_sprite_list );
    }

    //----------
    public util_item_slot_info get_item_slot_info()
    {
        // Returns null before any data is set and after set_data_none; Update and
        // update_ui__selectable_and_just_dim return early in that case.
        return _item_slot_info;
    }

    public int get_width()
    {
        return _widget.width;
    }

    public int get_height()
    {
        return _widget.height;
    }

    //----------
    public void set_data_none()
    {
        // Shows an empty slot. Clearing the info stops Update from tracking selection, background,
        // enchant step and icon are hidden, and the frame gets mgr_gui's default item frame.
        initialize();

        _item_slot_info = null;
        util_common.set_active( _sprite_bg.gameObject, false );
        util_common.set_active( _label_enchant_step.gameObject, false );
        util_common.set_active( _sprite_icon.gameObject, false );

        mgr_gui.singleton.get_item_frame_sprite_data( ref _sprite_frame );
    }

    //----------
    public void set_width_and_height__by_object( object[] p_data )
    {
        // p_data must hold two boxed ints, width then height; any other boxed type throws
        // InvalidCastException on unboxing.
        int width = (int)(p_data[0]);
        int height = (int)(p_data[1]);

        _widget.width = width;
        _widget.height = height;
    }

    //----------
    public void set_data__by_object( object p_data )
    {
        // Anything other than a util_item_slot_info throws InvalidCastException here. A null
        // passes the cast but fails in set_data, which reads the info at once.
        util_item_slot_info item_slot_info = (util_item_slot_info)p_data;
        set_data( item_slot_info );

        // Drag scrolling is turned on for slots filled from a list, so that dragging a slot
        // scrolls its list.
        set_active_drag_scroll_view( true );
    }

    //----------
    public void set_coin_data( util_item_slot_info p_slot_info )
    {
        // Coin slots skip the frame, grade, enchant, event, notice and additional steps that
        // set_data runs. Only the icon, the quantity label and the dim state are set. A quantity
        // of 0 still writes "0" but hides the label.
        initialize();
        _item_slot_info = p_slot_info;

        mgr_gui.singleton.get_icon_info__coin( ref _sprite_icon );

        util_common.set_active( _sprite_icon.gameObject, true );

        if( null != _lbl_value )
        {
            _lbl_value.text = string.Format( "{0}", _item_slot_info._quantity );
            util_common.set_active( _lbl_value.gameObject, 0 < _item_slot_info._quantity );
        }

        update_ui__selectable_and_just_dim();
    }

    //----------
    public void set_cash_data( util_item_slot_info p_slot_info )
    {
        // Works like set_coin_data but uses mgr_gui's cash icon.
        initialize();
        _item_slot_info = p_slot_info;

        mgr_gui.singleton.get_icon_info__cash( ref _sprite_icon );
        util_common.set_active( _sprite_icon.gameObject, true );

        if( null != _lbl_value )
        {
            _lbl_value.text = string.Format( "{0}", _item_slot_info._quantity );
            util_common.set_active( _lbl_value.gameObject, 0 < _item_slot_info._quantity );
        }

        update_ui__selectable_and_just_dim();
    }
    
    //----------
    public void set_data( util_item_slot_info p_slot_info )
    {
        // 초기화
        initialize();

        // p_slot_info must be non-null and is stored before the steps below, since every one of
        // them dereferences _item_slot_info.
        _item_slot_info = p_slot_info;

        update_ui__frame();
        update_ui__enchant_step();
        update_ui__grade();
        update_ui__selectable_and_just_dim();
        update_ui__quantity();
        update_data__event_trigger();
        update_ui__notice();
        update_ui__additional();
    }
    
    //----------
    void Update()
    {
        // The selected marker is checked every frame because selection can change in the info
        // without set_data being called again.
        update_ui__selected();
    }

    void update_ui__notice()
    {
        // The notice effect is driven by the flag that ui_inven_weapon sets on the highest-grade
        // exclusive weapon.
        if( null != _content_notice_effect )
            util_common.set_active_force( _content_notice_effect.gameObject, _item_slot_info.get_notice_effect() );
    }

    //----------
    void update_ui__additional()
    {
        // Both unselectable labels are hidden first; only the weapon_list_slot_info branch can
        // show them again. Additional UI types other than equip_info and weapon_list_slot_info add
        // nothing.
        if( null != _label_unselectable_desc )
            util_common.set_active_force( _label_unselectable_desc.gameObject, false );

        if( null != _label_unselectable_reason )
            util_common.set_active_force( _label_unselectable_reason.gameObject, false );

        //----------
        switch( _item_slot_info.get_additional_ui_type() )
        {
        //----------
        case util_item_slot_info.e_additional_ui_type.equip_info:
            update_ui__by_equip_type();            
            break;

        //----------
        case util_item_slot_info.e_additional_ui_type.weapon_list_slot_info:
            update_ui__additional__weapon_list_slot();
            break;
        }
    }

    //----------
    void update_ui__additional__weapon_list_slot()
    {
        // Slots in state none or normal keep the labels hidden; any other state asks the info for
        // a description and a reason.
        e_weapon_list_slot_state state = _item_slot_info.get_weapon_list_slot_state();
        if( e_weapon_list_slot_state.none == state || e_weapon_list_slot_state.normal == state )
            return;

        string desc = string.Empty;
        string reason = string.Empty;
        _item_slot_info.get_unselectable_desc_and_reason( ref desc, ref reason );

        // A label stays hidden when the prefab lacks it or when the description comes back empty.
        if( null != _label_unselectable_desc && false == string.IsNullOrEmpty( desc ) )
        {
            _label_unselectable_desc.text = desc;
            util_common.set_active_force( _label_unselectable_desc.gameObject, true );
        }

        if( null != _label_unselectable_reason && false == string.IsNullOrEmpty( desc ) )
        {
            _label_unselectable_reason.text = reason;
            util_common.set_active_force( _label_unselectable_reason.gameObject, true );
        }
    }

    //----------
    void update_data__event_trigger()
    {
        // 이벤트 삭제
        _event_trigger.onClick.Clear();
        // All three handler lists are cleared before rebinding, so a reused slot never keeps the
        // handlers of its previous item. A handler is bound only when the info supplies both a
        // target and a non-empty method name.
        _event_trigger.onPress.Clear();
        _event_trigger.onRelease.Clear();

        // 값이 있을 경우만 셋팅
        if( _item_slot_info.get_on_click_target() != null
            && _item_slot_info.get_on_click_function_name() != string.Empty )
        {
            set_on_click_event( _item_slot_info.get_on_click_target()
                , _item_slot_info.get_on_click_function_name() );
        }

        if( _item_slot_info.get_on_press_target() != null
            && _item_slot_info.get_on_press_function_name() != string.Empty )
        {
            set_on_press_event( _item_slot_info.get_on_press_target()
                , _item_slot_info.get_on_press_function_name() );
        }

        if( _item_slot_info.get_on_release_target() != null
            && _item_slot_info.get_on_release_function_name() != string.Empty )
        {
            set_on_release_event( _item_slot_info.get_on_release_target()
                , _item_slot_info.get_on_release_function_name() );
        }
    }
    
    //----------
    protected virtual void update_ui__set_active__plus_related_object( bool p_active_dim_and_label, bool p_active_plus_image )
    {
        // The first flag drives both the equip dim sprite and the equip info label; the second
        // flag drives the plus sprite. The method is virtual so that a subclass can change this.
        if( _sprite_plus != null )
            util_common.set_active_force( _sprite_plus.gameObject, p_active_plus_image );

        if( _sprite_dim_for_equip != null )
            util_common.set_active_force( _sprite_dim_for_equip.gameObject, p_active_dim_and_label );

        if( _label_equip_info != null )
            util_common.set_active_force( _label_equip_info.gameObject, p_active_dim_and_label );
    }

    //----------
    void update_ui__set_active_icon( bool p_active )
    {
        if( _sprite_icon != null )
            util_common.set_active( _sprite_icon.gameObject, p_active );
    }
    
    //----------
    void update_ui__by_equip_type()
    {
        // Returns without change when the slot has no owner; otherwise it ends by hiding the plus,
        // equip dim and equip info widgets.
        obj_container owner = _item_slot_info.get_owner();
        if( null == owner )
            return;

        e_cant_equip_reason cant_reason = e_cant_equip_reason.none;
        bool b_can_equip_by_level = _item_slot_info.can_equip_with_avatar_level( owner.get_avatar_level() );
        e_equip_state equip_state = _item_slot_info.get_equip_state();
        
        update_ui__set_active__plus_related_object( false, false );
    }

    //----------
    void update_ui__frame()
    {
        bool b_default = true;

        // When the info asks for no frame, the frame is hidden and no frame sprite is loaded.
        util_common.set_active_force( _sprite_frame.gameObject, b_default == _item_slot_info.get_show_frame() );
        if( false == _item_slot_info.get_show_frame() )
        {
            util_common.set_active_force( _sprite_frame.gameObject, false );
            return;
        }

        // Only item and consume_item use the frame the slot info picks. Cash, coin, pass_ticket
        // and plus share mgr_gui's consume item frame, and none gets the default item frame. A
        // type not listed here leaves the sprite as it was.
        switch( _item_slot_info.get_item_type() )
        {
        //----------
        case util_item_slot_info.e_item_type.none:
            mgr_gui.singleton.get_item_frame_sprite_data( ref _sprite_frame );
            break;
        
        //----------
        case util_item_slot_info.e_item_type.item:
        case util_item_slot_info.e_item_type.consume_item:
            _item_slot_info.get_frame_sprite_data( ref _sprite_frame );
            break;

        //----------
        case util_item_slot_info.e_item_type.cash:
            mgr_gui.singleton.get_consume_item_frame( ref _sprite_frame );
            break;

        //----------
        case util_item_slot_info.e_item_type.coin:
            mgr_gui.singleton.get_consume_item_frame( ref _sprite_frame );
            break;

        //----------
        case util_item_slot_info.e_item_type.pass_ticket:
            mgr_gui.singleton.get_consume_item_frame( ref _sprite_frame );
            break;

        //----------
        case util_item_slot_info.e_item_type.plus:
            mgr_gui.singleton.get_consume_item_frame( ref _sprite_frame );
            break;
        }
    }

    //----------
    void update_ui__quantity()
    {
        if( null == _lbl_value )
            return;

        // The quantity is shown as "x" followed by the number, so 12 becomes "x12", but only when
        // _show_quantity is set.
        util_common.set_active( _lbl_value.gameObject, _item_slot_info._show_quantity );
        if( false == _item_slot_info._show_quantity )
            return;

        StringBuilder sb = mgr_gui.singleton.get_string_builder();
        sb.AppendFormat( "x{0}", _item_slot_info.get_quantity() );
        _lbl_value.text = sb.ToString();
    }

    //----------
    void update_ui__enchant_step()
    {
        // A step of 0 hides the label; step 3, for example, shows "+3".
        int enchant_step = _item_slot_info.get_enchant_step();

        // 강화 단계
        if( 0 == enchant_step )
            util_common.set_active( _label_enchant_step.gameObject, false );
        else
        {
            util_common.set_active( _label_enchant_step.gameObject, true );
            StringBuilder sb = mgr_gui.singleton.get_string_builder();
            sb.AppendFormat( "+{0}", enchant_step );
            _label_enchant_step.text = sb.ToString();
        }
    }
    
    //----------
    void update_ui__grade()
    {
        // Stars are drawn only for item and consume_item; every other type hides the stars widget.
        switch( _item_slot_info.get_item_type() )
        {
        //----------
        case util_item_slot_info.e_item_type.item:
        case util_item_slot_info.e_item_type.consume_item:
            update_ui__grade__item();
            break;

        default:
            util_common.set_active( _transforminfo_stars.gameObject, false );
            break;
        }
    }

    //----------
    void update_ui__grade__item()
    {
        util_item_slot_info.e_item_type item_type = _item_slot_info.get_item_type();

        if( false == (item_type == util_item_slot_info.e_item_type.item
            || item_type == util_item_slot_info.e_item_type.consume_item) )
        {
            return;
        }

        // 등급 정보
        Int32 grade = _item_slot_info.get_grade();
        // A negative grade leaves the stars hidden as initialize left them, while grade 0 passes
        // this check.
        if( grade < 0 )
            return;

        util_common.set_active( _transforminfo_stars.gameObject, true );

        // Stars from the previous item are returned to mgr_gui before the new grade's stars are
        // taken, so a reused slot does not pile up sprites. ui_grade_icon then places them inside
        // _transforminfo_stars.
        mgr_gui.singleton.return_star_sprite( ref _star_sprite_list );
        mgr_gui.singleton.get_star_sprite( ref _star_sprite_list, grade );
        ui_grade_icon.set_stars_position( _star_sprite_list, _transforminfo_stars, -10 );
    }
    
    //----------
    void update_ui__selected()
    {
        // Asks the info whether it is selected on the screen it was built for, and touches the
        // sprite only on a change. For example, false, false, true across three frames hides the
        // sprite on the first frame and shows it on the third.
        util_item_slot_info slot_info = get_item_slot_info();
        if( null == slot_info )
            return;

        e_selected_from current_selecting_ui = slot_info.get_current_selecting_ui();
        bool b_change = false;
        bool b_selected = slot_info.is_selected_from( current_selecting_ui );

        if( null == _prev_selected )
            b_change = true;
        else if( _prev_selected.Value != b_selected )
            b_change = true;

        if( b_change )
        {
            _prev_selected = b_selected;
            util_common.set_active( _sprite_selected.gameObject, b_selected );
        }
    }

    //----------
    void update_ui__selectable_and_just_dim()
    {
        util_item_slot_info slot_info = get_item_slot_info();
        if( null == slot_info )
            return;

        // Dim처리합니다.
        {
            // A non-selectable slot is always dimmed; a selectable one is dimmed only when the
            // info asks for just dim.
            bool b_display_dim = !slot_info.get_selectable();

            // 선택 가능 표시와 dim 표시는 상호 보완관계라 dim표시가 우선시됩니다.
            if( !b_display_dim ) 
                b_display_dim = slot_info.get_just_dim();

            // dim 별도의 처리
            util_common.set_active_force( _sprite_dim.gameObject, b_display_dim );
        }

        // 선택 여부를 설정합니다. 
        _collider.enabled = slot_info.get_selectable();
    }

    //----------
    public void set_on_click_event( MonoBehaviour p_target, string p_funcion_name )
    {
        // Replaces any earlier click handler with one that calls the named method on p_target.
        EventDelegate del = new EventDelegate();
        del.Set( p_target, p_funcion_name );

        _event_trigger.onClick.Clear();
        _event_trigger.onClick.Add( del );
        
    }

    //----------
    public void set_on_press_event( MonoBehaviour p_target, string p_funcion_name )
    {
        // Replaces any earlier press handler in the same way as set_on_click_event.
        EventDelegate del = new EventDelegate();
        del.Set( p_target, p_funcion_name );

        _event_trigger.onPress.Clear();
        _event_trigger.onPress.Add( del );
        
    }

    //----------
    public void set_on_release_event( MonoBehaviour p_target, string p_funcion_name )
    {
        // Replaces any earlier release handler in the same way.
        EventDelegate del = new EventDelegate();
        del.Set( p_target, p_funcion_name );

        _event_trigger.onRelease.Clear();
        _event_trigger.onRelease.Add( del );
    }

    //----------
    public void set_active_drag_scroll_view( bool p_active )
    {
        // Disabling the component stops drags on this slot from scrolling its list.
        _drag_scroll_view.enabled = p_active;
    }
}
