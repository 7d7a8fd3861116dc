/*
 * Debug shortcuts that Update polls every frame, active only while Left Control is held. At most
 * one shortcut runs per frame, because each one returns after it is handled.
 */
using UnityEngine;
using FenteRio;
using System;

public partial class mgr_gui
{
        void process_ui_test()
        {
                if( Input.GetKey( KeyCode.LeftControl ) == false )
                {
                        return;
                }

                // 1. post to server
                if( Input.GetKeyDown( KeyCode.P ) == true )
                {
                        // Ctrl+P shows an OK popup with two table strings, through the
                        // show_ui_popup_with_ok coroutine.
                        StartCoroutine( show_ui_popup_with_ok( table_string.singleton.get_string_w_keyname( "id_string_722" ),
                                table_string.singleton.get_string_w_keyname( "id_string_724" ) ) ); // 강화할 대상과 강화에 사용할 재료를 선택해 주세요.
                        return;
                }
                // 3. start
                if( Input.GetKeyDown( KeyCode.S ) == true )
                {
                        // Ctrl+S unloads all loader assets first, then runs the tutorial-condition
                        // check for the boss world's stage prefab.
                        assets_director.singleton.loader.unloadAll();
                        check_tutorial_condition_after_load_scene( (int)get_stage_kind_info( (int)e_world_type._e_boss ).info_prefab );
                        return;
                }
                // 5. survey
                if( Input.GetKeyDown( KeyCode.F3 ) == true )
                {
                        web.singleton.query_check_survey_reward( (me, er) =>
                        {
                                if (er == e_error_web_code.success)
                                {
                                        // Ctrl+F3: when the survey-reward query succeeds, the
                                        // balloon span becomes one tick (TimeSpan(1)) before a new
                                        // balloon is set.
                                        gui_balloon._td = new TimeSpan(1);

                                        set_new_balloon();
                                }
                        });
                        return;
                }
        }
}
