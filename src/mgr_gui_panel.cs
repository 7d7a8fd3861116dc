/*
 * Keeps the shown panels in a list used as a stack: show_panel appends, and the peek methods read
 * the last entry.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        public Dictionary< string, ui_panel_base >  _dic_pl_gui = new Dictionary<string, ui_panel_base>();
        public List< ui_panel_base >                _lst_pl_stack = new List<ui_panel_base>();

        public void show_panel(ui_panel_base r)
        {
                _lst_stack.Add(r);
        }

        public bool has_peek_panel(ui_panel_base r)
        {
                // Both peek methods need a non-empty _lst_stack, since the index Count - 1 is -1
                // otherwise; peek_panel ignores its argument.
                if (_lst_stack[_lst_stack.Count - 1] == r)
                {
                        return true;
                }
                return false;
        }

        public ui_panel_base peek_panel(ui_panel_base r)
        {
                return _lst_stack[_lst_stack.Count - 1];
        }
}
