using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region main process
        void init_main()
        {

                _pl_hero = find_adjacent(this._ui_hud__left__curr.gameObject, "panel_avatar_lobby").GetComponent<ui_panel_hero>();

                effect_sound_fix();

                //temp
                _pl_connect_server.stop_coroutine();
        }

        void process_main()
        {
        }

        void OnDestoryMain()
        {

        }
        #endregion main process
}
