/*
 * Lays out the stage HUD for a HUD background index. set_hud_bg_info always resets the cameras and
 * anchors through adjust_value_init. For index 0 it then applies the layouts chosen by the _s_has_
 * flags: elements alone run adjust_value_triple, a back panel runs adjust_value_double, and both
 * together run adjust_value_single; adjust_value_double and adjust_value_single each end in
 * adjust_value_triple. adjust_value_triple lowers the left-top HUD by 52, sets the left and right
 * HUD roots to local y 0, and keeps every UIAnchor under the touched roots updating. Other indices
 * are only looked up in table__hud_bg.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region - check element -
        // which HUD elements the stage has: element panel, back panel, or both
        public bool                     _s_has_ele;
        public bool                     _s_has_back;
        public bool                     _s_has_ele_back;

        // height of the left-top HUD, as placed and after the layout moved it
        public float                    _left_top_start_pos;
        public float                    _left_top_change_start_pos;

        void set_hud_bg_info(int p_index)
        {
                adjust_value_init();
                // When more than one flag is set, the layouts run one after another in this order,
                // so adjust_value_triple can run up to three times.
                if (p_index == 0)
                {
                        if (_s_has_ele)
                        {
                                adjust_value_triple();
                        }

                        if (_s_has_back)
                        {
                                adjust_value_double();
                        }

                        if (_s_has_ele_back)
                        {
                                adjust_value_single();
                        }
                        
                }
                else
                {
                        // For other indices the table info is fetched and a missing entry ends the
                        // call; this method applies no layout from that info.
                        hud_bg_info info = table__hud_bg.singleton.get_hud_bg_info(p_index);
                        if (null == info)
                        {
                                return;
                        }
                        
                }
        }

        void adjust_value_init()
        {
                // The cameras and the top layer go to (320, -240) and all anchors go to the world
                // origin before the screen-dependent offsets below are applied.
                m_lst_source_cam.transform.position = new Vector3(320, -240);
                m_lst_source_cam_top.transform.position = new Vector3(320, -240);

                m_ui_top_anchor[0].transform.position = new Vector3(0, 0);
                m_ui_top_anchor[1].transform.position = new Vector3(0, 0);
                m_ui_top_anchor[2].transform.position = new Vector3(0, 0);
                m_ui_top_anchor[3].transform.position = new Vector3(0, 0);

                m_ui_2d_anchor[0].transform.position = new Vector3(0, 0);
                m_ui_2d_anchor[1].transform.position = new Vector3(0, 0);

                // right lock
                m_ui_2d_anchor[1].transform.localPosition = new Vector3(
                        960 - Screen.width + 69.965f, 1);

                // top lock
                m_ui_2d_anchor[0].transform.localPosition = new Vector3(
                        0, -267.3f + Screen.height);

                // The same offsets apply to the top anchors. Worked for a 1280 x 720 screen: the
                // right anchors get x = 960 - 1280 + 69.965 = -250.035, and the top anchors get y
                // = -267.3 + 720 = 452.7.
                m_ui_top_anchor[1].transform.localPosition = new Vector3(
                        960 - Screen.width + 69.965f, 1);

                // top lock
                m_ui_top_anchor[0].transform.localPosition = new Vector3(
                        0, -267.3f + Screen.height);

                m_ui_3d_anchor.transform.position = new Vector3(0,0); 
                _ui_top_layer.transform.position = new Vector3(320,-240,0);

        }

        void adjust_value_single()
        {
                // The back panel is placed at the right anchor's x and at local y Screen.height
                // minus its height, and the element panel sits directly below it. Example: with
                // Screen.height 720, back height 80 and element height 60, the back goes to 640
                // and the element to 640 - 80 - 60 = 500.
                Vector3 new_pos_right_ele, new_pos_right_back;
                float back_height, ele_height, total_height;

                _ui_hud__back.SetActive(true);
                _ui_hud__ele.SetActive(true);

                get_anchor_position(_ui_hud__back, e_ui_anchor._e_right, out new_pos_right_back);
                // Only x is taken from the anchor here; y and z keep their values until the local
                // y is set below.
                _ui_hud__back.transform.position = new Vector3(new_pos_right_back.x, _ui_hud__back.transform.position.y,
                        _ui_hud__back.transform.position.z);


                back_height = _ui_hud__back.GetComponent<UIWidget>().height;
                _ui_hud__back.transform.localPosition = new Vector3(_ui_hud__back.transform.localPosition.x,
                        Screen.height - back_height);

                ele_height = _ui_hud__ele.GetComponent<UIWidget>().height;
                total_height = back_height + ele_height;

                get_anchor_position(_ui_hud__ele, e_ui_anchor._e_right, out new_pos_right_ele);
                // The element first takes the anchor's full world position, then its local y is
                // overwritten.
                _ui_hud__ele.transform.position = new_pos_right_ele;

                _ui_hud__ele.transform.localPosition = new Vector3(_ui_hud__ele.transform.localPosition.x,
                        _ui_hud__back.transform.localPosition.y - back_height - ele_height);

                adjust_value_triple();
        }

        void adjust_value_double()
        {
                // The back panel is placed as in adjust_value_single, then the result wrap is
                // centred against the back height. Example: Screen.height 720 and back height 100
                // give 720 / 2 - 100 / 2 = 310. The float cast keeps odd heights from truncating,
                // so 721 gives 360.5 - 50.
                Vector3 new_pos_right_back;
                float back_height, result_height;

                _ui_hud__back.SetActive(true);

                get_anchor_position(_ui_hud__back, e_ui_anchor._e_right, out new_pos_right_back);
                _ui_hud__back.transform.position = new_pos_right_back;

                back_height = _ui_hud__back.GetComponent<UIWidget>().height;

                _ui_hud__back.transform.localPosition = new Vector3(_ui_hud__back.transform.localPosition.x,
                        Screen.height - back_height);

                result_height = (float)Screen.height / 2 - back_height / 2;
                _ui_hud__result_wrap.transform.localPosition = new Vector3(
                        _ui_hud__result_wrap.transform.localPosition.x, result_height);

                adjust_value_triple();
        }

        void adjust_value_triple()
        {
                // move ui
                _left_top_change_start_pos = _left_top_start_pos - 52;
                // The left-top HUD moves 52 below _left_top_start_pos (a start of 0 gives -52),
                // and panel_check_shop is set to local y 52 under that moved root.
                // panel_check_shop must exist under the left-top root, because the result of Find
                // is used without a check.
                _ui_hud__left_top.transform.localPosition = new Vector3(
                                _ui_hud__left_top.transform.localPosition.x,
                                                        _left_top_change_start_pos);

                _ui_hud__left_top.transform.Find( "panel_check_shop" ).localPosition = new Vector3(
                                0, 52);

                // The left and right HUD roots get local y 0; their x is kept.
                _ui_hud__left__curr.transform.localPosition = new Vector3(
                        _ui_hud__left__curr.transform.localPosition.x, 0);

                _ui_hud__right__curr.transform.localPosition = new Vector3(
                        _ui_hud__right__curr.transform.localPosition.x, 0);



                // With runOnlyOnce set to false, NGUI's UIAnchor keeps repositioning on every
                // update instead of disabling itself after the first pass, so these anchors follow
                // the moved roots.
                UIAnchor[] anchors;
                // resolution upgrade
                anchors = _ui_hud__left_top.GetComponentsInChildren<UIAnchor>();
                foreach (UIAnchor anchor in anchors)
                {
                        anchor.runOnlyOnce = false;
                }

                anchors = _ui_top_menu.GetComponentsInChildren<UIAnchor>();
                foreach (UIAnchor anchor in anchors)
                {
                        anchor.runOnlyOnce = false;
                }

                anchors = _ui_hud__curr.GetComponentsInChildren<UIAnchor>();
                foreach (UIAnchor anchor in anchors)
                {
                        anchor.runOnlyOnce = false;
                }
        }

        /// <summary>
        /// World position of the 2D anchor p_anchor at the depth (z) of p_obj.
        /// </summary>
        void get_anchor_position(GameObject p_obj, e_ui_anchor p_anchor, out Vector3 p_pos)
        {
                p_pos = get_ui_anchor(p_anchor).transform.position;
                p_pos.z = p_obj.transform.position.z;
        }

        //! the gui object of that name; null when there is none
        public GameObject get_gui_by_string(string p_name)
        {
                // GameObject.Find searches active objects only, by name or path; an inactive or
                // missing object gives null.
                return GameObject.Find(p_name);
        }

        public void set_exact(ui_panel_other_npc _p_npc )
        {
                // Both overloads resolve the npc panel's _info_gui from its _panel_name, so a name
                // that is not found, or an inactive object, leaves _info_gui null.
                _p_npc._info_gui = get_gui_by_string( _p_npc._panel_name );
        }

        public void set_exact(ui_panel_other_npc_2 _p_npc )
        {
                _p_npc._info_gui = get_gui_by_string( _p_npc._panel_name );
        }

        #endregion
}
