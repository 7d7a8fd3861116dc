/*
 * Holds the scene references of ui_panel_background: a public coroutine handle, the default
 * background roots for several screens (guild select, job select, special item, city, mail,
 * personal siege) with their source objects, the guild-select and job-select objects, and four
 * strings named after idle camera animation states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public class ui_panel_background : ui_panel_base 
{
        public IEnumerator  _coroutine__show_hide__panel_default_bg;

        public GameObject   _panel_default_bg;

        public GameObject   _panel_default_bg_guild_select;

        public GameObject   _panel_default_bg_job_select;

        public GameObject   _panel_default_bg_speical_item;

        public GameObject   _panel_background_city;

        public GameObject   _panel_default_bg_mail;

        public GameObject   _mail_src ;
        public GameObject   _job_select_src;
        public GameObject   _guild_select_src;

        public GameObject   _panel_default_bg_personal_siege;
        public GameObject   _personal_siege_src;

        #region guild select and job select
        public GameObject   _job_image;
        public GameObject   _guild_select_button;
        public GameObject   _guild_select_main;
        public GameObject   _job_select_main;
        #endregion guild select and job select

        #region select gui idle cam anim
        public string               _name__cam_idle_anim_state_start;
        public string               _name__cam_idle_anim_state_base;
        public string               _name__cam_idle_anim_state_hide;
        public string               _name__cam_idle_anim_state_back;
        #endregion select gui idle cam anim
}
