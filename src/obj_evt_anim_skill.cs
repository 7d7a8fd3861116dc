/*
 * Plays a sound effect by id through mgr_sound when its singleton exists, and shakes the camera
 * using an entry from dh_camera's _lst_vib_info. The shake goes to the dh_camera itself when the
 * saved panel info has type _collection or _avatar_information, and to its _orbit_cam otherwise.
 */
using UnityEngine;

public class obj_evt_anim_skill : MonoBehaviour
{
    public trigger_skill _trigger = null;

    private void event_sound(int res)
    {
        if (mgr_sound.singleton == null)
            return;

        mgr_sound.singleton.play_sfx(res);
    }

    private void event_vibration(int p_index)
    {
        dh_camera l_dhcamera = null;
        if (null != mgr_loader.singleton._dh_cam)
        {
            l_dhcamera = mgr_loader.singleton._dh_cam;
        }

        if (null == l_dhcamera)
        {
            return;
        }

        // An index at or past the end of the vibration list is ignored, so nothing shakes.
        if(l_dhcamera._lst_vib_info.Count <= p_index)
        {
            return;
        }

        var l_info = mgr_blackboard.singleton._save_pl_info;
        if ( l_info != null)
        {
            if (l_info._e_type == ui_panel_info.e_type._collection ||
                l_info._e_type == ui_panel_info.e_type._avatar_information)
            {
                l_dhcamera.request_shake(l_dhcamera._lst_vib_info[p_index]._v_amount, l_dhcamera._lst_vib_info[p_index]._t_vib);
                return;
            }               
        }


        l_dhcamera._orbit_cam.request_shake(l_dhcamera._lst_vib_info[p_index]._v_amount, l_dhcamera._lst_vib_info[p_index]._t_vib);
    }

}
