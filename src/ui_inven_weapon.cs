/*
 * Builds the two weapon lists of an avatar's inventory screen: weapons exclusive to the avatar and
 * weapons it can wear. A caller passes the avatar, the screen the selection comes from, both item
 * lists and two click callbacks through set_data. set_data stores them and at once rebuilds both
 * lists and the holding-count labels. For each non-null item a util_item_slot_info is filled in
 * and handed to the matching scroll list, with its click bound by method name back to
 * on_click_exclusive_item_slot or on_click_equiptable_item_slot. Those two methods only forward to
 * the stored callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENVOVIA;

public class ui_inven_weapon : MonoBehaviour
{
    /// <summary>
    /// Both scroll lists are initialized in Awake, before any set_data call can fill them, and are
    /// released again in OnDestroy.
    /// </summary>
    [SerializeField] public UIDragScrollViewListVertical _vlist_exclusive_item;
    [SerializeField] public UIDragScrollViewListVertical _vlist_equipable_item;
    /// <summary>
    /// The title and count caption labels are filled once in Awake from coding strings, and
    /// set_data leaves them unchanged.
    /// </summary>
    [SerializeField] public UILabel _label_static_exclusive_title;
    [SerializeField] public UILabel _label_static_equipable_title;
    [SerializeField] public UILabel _label_static_count;
    /// <summary>
    /// The current and max holding labels are rewritten on every rebuild by
    /// update_ui__holding_amount.
    /// </summary>
    [SerializeField] public UILabel _label_value_current_holding_amount;
    [SerializeField] public UILabel _label_value_max_holding_amount;

    /// <summary>
    /// Both lists are stored as passed to set_data, not copied, and are read on every rebuild; null
    /// entries are allowed and skipped.
    /// </summary>
    private List<char_item> _exclusive_item_list;
    private List<char_item> _equipable_item_list;
    private obj_container _avatar;
    private info_avatar _info_avatar;
    private char_item _current_equiped_weapon;
    /// <summary>
    /// Picks which pair of list builders update_ui__item_list runs. A value other than equip_item
    /// or weapon_enchant rebuilds neither list, but the holding labels are still refreshed.
    /// </summary>
    private e_selected_from _selected_from;
    /// <summary>
    /// These callbacks take no arguments and are called when a slot of the matching list is
    /// clicked; either may be null, in which case a click does nothing here.
    /// </summary>
    private query_empty _callback_select_exclusive;
    private query_empty _callback_select_wearable;
    
    //----------
    void Awake()
    {
        _vlist_exclusive_item.initialize( 3 );
        _vlist_equipable_item.initialize( 4 );

        // 용도별 제목 초기화
        _label_static_exclusive_title.text = get_coding_string.common.exclusive_weapon();
        _label_static_equipable_title.text = get_coding_string.common.equipable_weapon();

        _label_static_count.text
            = table_coding_string.singleton.get_coding_string( e_coding_string.HOLDING_AMOUNT );
    }

    //----------
    void OnDestroy()
    {
        _vlist_exclusive_item.finalize();
        _vlist_equipable_item.finalize();
    }

    //----------
    public void set_data( obj_container p_avatar
        , e_selected_from p_selected_from
        , List<char_item> p_exclusive_item_list
        , List<char_item> p_equipable_item_list
        , query_empty p_callback_select_exclusive
        , query_empty p_callback_select_wearable )
    {
        // Everything the rebuild reads is stored before update_data__item_list runs at the end.
        // p_avatar must be non-null, since its info and equipped weapon are fetched immediately.
        _avatar = p_avatar;
        _exclusive_item_list = p_exclusive_item_list;
        _equipable_item_list = p_equipable_item_list;
        _selected_from = p_selected_from;
        _info_avatar = _avatar.get_info_avatar();
        _current_equiped_weapon  = _avatar.get_equip_weapon();
        _callback_select_exclusive = p_callback_select_exclusive;
        _callback_select_wearable = p_callback_select_wearable;
        // Calling set_data again rebuilds both lists from scratch with the new data.
        update_data__item_list();
    }

    //----------
    void update_data__item_list()
    {
        update_ui__item_list();
    }

    //----------
    void update_ui__item_list()
    {
        switch( _selected_from )
        {
        //----------
        case e_selected_from.equip_item:
            update_ui__exclusive_item_list__equip();
            update_ui__equiptalbe_item_list__equip();
            break;

        //----------
        case e_selected_from.weapon_enchant:
            update_ui__exclusive_item_list__enchant();
            update_ui__equiptalbe_item_list__enchant();
            break;
        }

        // The counts come from util_user_data, not from the two lists passed in, so they reflect
        // the user's holdings rather than what is displayed.
        update_ui__holding_amount();
    }

    //----------
    void update_ui__holding_amount()
    {
        int current_holding_amount = util_user_data.get_current_holding_amount_of_items();
        int max_holding_amount = util_user_data.get_current_max_item_count();

        _label_value_current_holding_amount.text = current_holding_amount.ToString();
        _label_value_max_holding_amount.text = max_holding_amount.ToString();
    }

    //----------
    void update_ui__exclusive_item_list__enchant()
    {
        // Slots go into two buckets so that normal-state slots appear first while each bucket
        // keeps the input order. For example, items A, B, C and D with states other, normal, other
        // and normal are shown as B, D, A, C.
        List<util_item_slot_info> normal_list = new List<util_item_slot_info>();
        List<util_item_slot_info> other_list = new List<util_item_slot_info>();
        List<object> result_list = new List<object>();

        // 데이터 리스트로 변환
        for( int loop = 0; loop < _exclusive_item_list.Count; loop++ )
        {
            char_item item = _exclusive_item_list[loop];

            // 빈 항목 제외
            if( item == null )
                continue;

            // 보이지 않는 타입이면 무시
            if( util_item.is_visible_in_avatar_inven( item, _avatar ) == false )
                continue;

            // Each slot records weapon_enchant as its selecting screen, which ui_item_slot_base
            // reads every frame to decide whether to show its selected marker. The click is bound
            // by method name, so renaming on_click_exclusive_item_slot silently breaks it.
            util_item_slot_info info = new util_item_slot_info();
            info.set_data__char_item( item );
            info.set_additional_ui_type( util_item_slot_info.e_additional_ui_type.weapon_list_slot_info );
            info.set_current_selecting_ui( e_selected_from.weapon_enchant );
            info.set_on_click_event( this, "on_click_exclusive_item_slot" );
            // The enchant slot state must be applied before get_weapon_list_slot_state is read
            // below, because the bucket choice depends on it.
            info.apply_weapon_list_slot_state__enchant( _avatar );

            e_weapon_list_slot_state state = info.get_weapon_list_slot_state();
            if( state == e_weapon_list_slot_state.normal )
                normal_list.Add( info );
            else
                other_list.Add( info );
        }

        // 리스트에 추가
        for( int loop = 0; loop < normal_list.Count; loop++ )
            result_list.Add( normal_list[loop] );
        
        for( int loop = 0; loop < other_list.Count; loop++ )
            result_list.Add( other_list[loop] );

        _vlist_exclusive_item.make_list( result_list );
    }

    //----------
    void update_ui__equiptalbe_item_list__enchant()
    {
        // Unlike the exclusive list, this list is neither filtered by visibility nor reordered by
        // state: every non-null item is shown in input order.
        List<object> result_list = new List<object>();

        // 데이터 리스트로 변환
        for( int loop = 0; loop < _equipable_item_list.Count; loop++ )
        {
            char_item item = _equipable_item_list[loop];

            // 빈 항목 제외
            if( item == null )
                continue;
            
            util_item_slot_info info = new util_item_slot_info();
            info.set_data__char_item( item );
            info.set_additional_ui_type( util_item_slot_info.e_additional_ui_type.weapon_list_slot_info );
            info.set_current_selecting_ui( e_selected_from.weapon_enchant );
            info.set_on_click_event( this, "on_click_equiptable_item_slot" );
            info.apply_weapon_list_slot_state__enchant( _avatar );

            result_list.Add( info );
        }

        _vlist_equipable_item.make_list( result_list );
    }

    //----------
    void update_ui__exclusive_item_list__equip()
    {
        List<util_item_slot_info> normal_list = new List<util_item_slot_info>();
        List<util_item_slot_info> other_list = new List<util_item_slot_info>();
        List<object> result_list = new List<object>();

        // 데이터 리스트로 변환
        for( int loop = 0; loop < _exclusive_item_list.Count; loop++ )
        {
            char_item item = _exclusive_item_list[loop];

            // 빈 항목 제외
            if( item == null )
                continue;

            // 보이지 않는 타입이면 무시
            if( util_item.is_visible_in_avatar_inven( item, _avatar ) == false )
                continue;

            // This is the same as the enchant variant, except that slots are marked for the
            // equip_item screen and get the equip slot state.
            util_item_slot_info info = new util_item_slot_info();
            info.set_data__char_item( item );
            info.set_additional_ui_type( util_item_slot_info.e_additional_ui_type.weapon_list_slot_info );
            info.set_current_selecting_ui( e_selected_from.equip_item );
            info.set_on_click_event( this, "on_click_exclusive_item_slot" );
            info.apply_weapon_list_slot_state__equip( _avatar );

            e_weapon_list_slot_state state = info.get_weapon_list_slot_state();
            if( state == e_weapon_list_slot_state.normal )
                normal_list.Add( info );
            else
                other_list.Add( info );
        }

        // Normal slots are sorted by grade, highest first, because the comparer negates CompareTo;
        // grades 2, 5 and 3 become 5, 3, 2. List.Sort is not stable, so slots of equal grade may
        // not keep their input order. Only the first, highest-grade slot gets the notice effect.
        if( 0 < normal_list.Count )
        {
            normal_list.Sort( ( util_item_slot_info p_data_1, util_item_slot_info p_data_2 ) =>
            {
                return -p_data_1.get_grade().CompareTo( p_data_2.get_grade() );
            } );

            util_item_slot_info info = normal_list[0];
            info.set_notice_effect( true );
        }

        // 리스트에 추가
        for( int loop = 0; loop < normal_list.Count; loop++ )
            result_list.Add( normal_list[loop] );
        
        for( int loop = 0; loop < other_list.Count; loop++ )
            result_list.Add( other_list[loop] );

        _vlist_exclusive_item.make_list( result_list );
    }

    //----------
    void update_ui__equiptalbe_item_list__equip()
    {
        List<object> result_list = new List<object>();

        // 데이터 리스트로 변환
        for( int loop = 0; loop < _equipable_item_list.Count; loop++ )
        {
            char_item item = _equipable_item_list[loop];

            // 빈 항목 제외
            if( item == null )
                continue;
            
            // Equipable slots get the equip slot state but no notice effect and no reordering.
            util_item_slot_info info = new util_item_slot_info();
            info.set_data__char_item( item );
            info.set_additional_ui_type( util_item_slot_info.e_additional_ui_type.weapon_list_slot_info );
            info.set_current_selecting_ui( e_selected_from.equip_item );
            info.set_on_click_event( this, "on_click_equiptable_item_slot" );
            info.apply_weapon_list_slot_state__equip( _avatar );

            result_list.Add( info );
        }

        _vlist_equipable_item.make_list( result_list );
    }

    //----------
    public void on_click_exclusive_item_slot()
    {
        // This method is reached through the slot's event trigger by name, so it must keep this
        // name and stay public. The callback receives nothing about which slot was clicked.
        if( _callback_select_exclusive != null )
            _callback_select_exclusive();
    }

    //----------
    public void on_click_equiptable_item_slot()
    {
        if( _callback_select_wearable != null )
            _callback_select_wearable();
    }
}
