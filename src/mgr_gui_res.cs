/*
 * Inspector values shared by the UI code: the element, back and frame name lists, the tooltip hold
 * time (seconds a press must last before convert_tooltip_by_press shows the tooltip), a 2x scale
 * value, a screen ratio and a fade time.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{

        #region - supply value -
        [Header("- supply value -")]
        public List<string>             _lst_elem = new List<string>();
        public List<string>             _lst_back = new List<string>();
        public List<string>             _lst_frame = new List<string>();

        // tooltip hold time
        public                          float _t_hold_tooltip = 2;

        // 2x - scailing
        public                          float _val_2x = 2;

        public                          float _screen_ratio = 1f;
        public                          float _t_fade_in_out = 0.2f;
        #endregion - supply value -
}
