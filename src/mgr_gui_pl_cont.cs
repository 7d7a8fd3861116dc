/*
 * Declares the framework, connect-server and cheat-command entry points of mgr_gui; their bodies
 * are empty here, so each call returns with no effect.
 */
using System.Data;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region - framework panel -

        #region view
        void init_framework(DataTable p_table)
        {
        }

        void process_framework()
        {
        }
        #endregion view

        #region connect server
        public void show_connect_server()
        {
        }

        public void show_connect_web()
        {
        }

        public void show_web_login()
        {
        }

        #endregion connect server

        #region - cheat command -

        public void show_prolog_command()
        {
        }

        public void show_command(connect_server_info p_info)
        {
        }
        #endregion - cheat command -
        #endregion - framework panel -

}
