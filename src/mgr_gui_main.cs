/*
 * init_main finds the avatar lobby panel under the left HUD root, applies the saved effect-sound
 * mute option and stops the connect-server coroutine.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region main process
        void init_main()
        {

                // panel_avatar_lobby must exist under _ui_hud__left__curr, otherwise GetComponent
                // fails on the null.
                _pl_hero = find_adjacent(this._ui_hud__left__curr.gameObject, "panel_avatar_lobby").GetComponent<ui_panel_hero>();

                effect_sound_fix();

                //temp
                _pl_connect_server.stop_coroutine();
        }

        //! effect sounds follow the saved option (PlayerPrefs "effectsound2": 1 is muted)
        void effect_sound_fix()
        {
                mgr_sound.singleton.muteSfx = ( PlayerPrefs.GetInt( "effectsound2", 0 ) == 1 );
        }

        void process_main()
        {
        }

        void OnDestoryMain()
        {

        }
        #endregion main process
}
