/*
 * Displays a 3D character portrait for a dialogue line. It spawns a temporary character, renders
 * it through one of the scene camera's render-to-texture slots and shows that texture in the UI.
 * set_info(dgs_condi, bool) picks the slot, side, tween endpoints and background. start spawns the
 * character and passes it to set_info(obj_container), and Update completes camera and animation
 * setup once the character reports loaded. start_panel and end_panel run alpha and position tweens
 * that call start or finish by name when done. Teardown restores the camera slot and destroys the
 * character, and hands that work to Update if loading has not finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_panel_portrait : ui_panel_base
{
    //***************************************************************
    // value
    public UIPanel _panel = null;
    /// <summary>
    /// Character shown in the portrait. Teardown sets it back to null.
    /// </summary>
    public obj_container _con_owner = null;
    public obj_avatar _ava_owner = null;
    public int _avatar_id = 0;
    public e_dgs_inter _inter = e_dgs_inter._portrait_center;
    /// <summary>
    /// True means the character is taken from the live team or enemy list, and it is not moved to
    /// the scene's gacha position.
    /// </summary>
    public bool _b_slot = false;
    /// <summary>
    /// Set once Update has finished setup for the loaded character. change_speeker clears it so
    /// setup runs again.
    /// </summary>
    public bool _b_init = false;
    public bool _b_speaker = true;     //  캐릭터는 true, 상대방은 false
    public GameObject _ui_avatar = null;
    public UITexture _tex_avater = null;
    /// <summary>
    /// Kept so is_same_image can compare a later condition against this one.
    /// </summary>
    private dgs_condi _dgs_condi = null;
    /// <summary>
    /// Callback invoked from finish, before the character is removed.
    /// </summary>
    public query_empty _query = null;
    public GameObject _bg_layer = null;
    /// <summary>
    /// 0 for the speaker and 1 for the hearer. It selects both the camera render-texture slot and
    /// the layer name "layer_portrait_{slot}".
    /// </summary>
    public int _slot_id = -1;
    public e_friendship _e_friendship = e_friendship._e_friend;
    public bool _b_act_rot = false;     // 움직임이 있는가
    /// <summary>
    /// End position on the right side. The left side uses its negation.
    /// </summary>
    public Vector3 _v_to_right = Vector3.zero;
    /// <summary>
    /// Camera slot FOV saved before the portrait FOV is applied. request_finish restores it.
    /// </summary>
    public float _save_fov = 45f;
    private bool _b_boss = false;
    /// <summary>
    /// Reused buffer filled with enemies when searching for a slot container.
    /// </summary>
    List<obj_container> _lst_temp = new List<obj_container>();

    private float _add_size = 1f;
    /// <summary>
    /// Yaw in degrees applied when _b_act_rot is set. The left side negates it.
    /// </summary>
    public float _rot = 30f;
    /// <summary>
    /// Set when teardown was requested before the character finished loading. Update then completes
    /// the deletion.
    /// </summary>
    private bool _b_delay_del = false;
    /// <summary>
    /// Character's forward vector before the portrait yaw was applied.
    /// </summary>
    private Vector3 _v_sav_rot = Vector3.zero;
    public UISprite _ui_bg = null;
    //***************************************************************

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (true == _b_delay_del)
        {
            // Deferred teardown waits for the load, then removes, unloads and destroys the
            // character and calls base.finish. The return keeps setup from running while teardown
            // is pending.
            if (null != _con_owner && true == _con_owner.is_loaded())
            {
                mgr_obj.singleton.remove_obj_by_cid_no_del(_con_owner.get_cid());
                _con_owner.unload_avatar();
                DestroyObject(_con_owner.gameObject);
                _con_owner = null;
                base.finish();
            }
            return;
        }
        // One-time setup after load. It runs only while _b_init is false, and UI info is turned
        // off for the character.
        if (false == _b_init && null != _con_owner && true == _con_owner.is_loaded())
        {
            _con_owner.active_ui_info(false);
            db_scene scene = mgr_loader.singleton._db_scene;
            // Only non-slot characters are moved to the scene's gacha position. Slot characters
            // keep their place.
            if (false == _b_slot && null != scene)
            {
                Transform tf_gacha = scene.get_gachar_pos();
                _con_owner.set_tf(tf_gacha);
            }

            _con_owner.set_move_active(false);
            _con_owner.active_ui_info(false);

            dh_camera cam = mgr_loader.singleton._dh_cam;
            if (null != cam)
            {
                // Enables the render-texture camera for this slot, points it at the character's
                // portrait transform, saves the old FOV and applies the portrait FOV. The camera's
                // target texture is then shown in the avatar texture.
                cam.set_active_rtt(_slot_id, true);
                cam.set_rtt_transfom(_slot_id, _con_owner.get_dlg_portrait_tf());
                _save_fov = cam.get_rtt_fov(_slot_id);
                cam.set_rtt_fov(_slot_id, _con_owner.get_dlg_portrait_fov());
                if (null != _tex_avater)
                {
                    Camera cm = cam.get_rtt(_slot_id);
                    if (null != cm)
                    {
                        _tex_avater.mainTexture = cm.targetTexture;
                    }
                }
            }
            if (true == _b_boss)
            {
                // Boss characters get 0.8 passed to both scale-add calls.
                _con_owner.set_scale_add(0.8f);
                _con_owner.calc_scale_add(0.8f);
            }
            if (null != _ui_avatar)
            {
                _ui_avatar.SetActive(true);
            }

            _con_owner.set_rim_alpha(0f);
            if (true == _b_act_rot)
            {
                // Turns the character by _rot degrees about the vertical axis, so 30 and -30 face
                // opposite ways for the two sides.
                Vector3 v2 = _con_owner.get_tf().forward;
                _v_sav_rot = v2;
                v2 = Quaternion.Euler(0, _rot, 0) * v2;
                _con_owner.get_tf().rotation = Quaternion.LookRotation(v2);
            }

            // When time is effectively paused (scale at or below 0.001), normal animation would
            // not advance. The idle clip is therefore started through the player that ignores
            // timescale and loops.
            if (Time.timeScale > 0.001f)
            {
                _con_owner.play_ani(e_anim._e_idle, 0, WrapMode.Loop, 1f);
            }
            else
            {
                if (null != _con_owner._avatar)
                {
                    obj_anim anim = _con_owner._avatar._anim;
                    if (null != anim)
                    {
                        anim._b_loop_no_use_ts = true;
                        AnimationClip clip = anim.get_ani_clip(e_anim._e_idle, 0);
                        if (null != clip)
                        {
                            anim.start_no_use_timescale(clip.name);
                        }
                    }
                }
            }
            _b_init = true;
        }
    }

    /// <summary>
    /// Takes over a spawned character. Null input returns with nothing changed. Non-slot characters
    /// are activated, and slot characters are only stopped from moving.
    /// </summary>
    public void set_info(obj_container p_con)
    {	
		if(null == p_con)
		{
			return;
		}

        // Re-applies the panel's own depth to the panel object and its children.
        mgr_gui.adjust_depth(_panel.gameObject, _panel.depth);

        _con_owner = p_con;
        _con_owner.reset_material();
        _con_owner._block_ui = true;
        if (false == _b_slot)
        {
            _con_owner.set_active(true);
        }
        else
        {
            _con_owner.set_move_active(false);
        }
    }

    /// <summary>
    /// p_val selects the speaker side (slot 0) or the hearer side (slot 1) of the condition. Center
    /// keeps the tween's own endpoints. Left mirrors the start point, targets the negated
    /// _v_to_right and negates _rot. Right targets _v_to_right and mirrors the background's x; for
    /// example, a right vector of (300,0,0) puts a left portrait at (-300,0,0).
    /// </summary>
    public void set_info(dgs_condi p_condi, bool p_val)
    {
        _dgs_condi = p_condi;
        _b_act_rot = p_condi._rot_ava;
        _b_speaker = p_val;
        if (true == _b_speaker)
        {
            if (_dgs_condi._inter_speaker == e_dgs_inter._portrait_center)
            {
                _v_from = (null != m_tw_end_pos) ? m_tw_end_pos.from : _v_from;
                _v_to = (null != m_tw_end_pos) ? m_tw_end_pos.to : _v_to;
            }
            else if (_dgs_condi._inter_speaker == e_dgs_inter._portrait_left)
            {
                _v_from = (null != m_tw_end_pos) ? -1f * m_tw_end_pos.from : _v_from;
                _v_to = -1f * _v_to_right;
                _rot *= -1f;
            }
            else if (_dgs_condi._inter_speaker == e_dgs_inter._portrait_right)
            {
                _v_from = (null != m_tw_end_pos) ? m_tw_end_pos.from : _v_from;
                _v_to = _v_to_right;
                if (null != _ui_bg)
                {
                    Vector3 v = _ui_bg.gameObject.transform.localPosition;
                    v.x *= -1f;
                    _ui_bg.gameObject.transform.localPosition = v;
                }
            }
            _inter = _dgs_condi._inter_speaker;
            _avatar_id = _dgs_condi._speaker;
            _slot_id = 0;
            _b_slot = _dgs_condi._b_slot_speaker;
            _e_friendship = _dgs_condi._e_friendship_speaker;
        }
        else
        {
            if (_dgs_condi._inter_hearer == e_dgs_inter._portrait_center)
            {
                _v_from = (null != m_tw_end_pos) ? m_tw_end_pos.from : _v_from;
                _v_to = (null != m_tw_end_pos) ? m_tw_end_pos.to : _v_to;
            }
            else if (_dgs_condi._inter_hearer == e_dgs_inter._portrait_left)
            {
                _v_from = (null != m_tw_end_pos) ? -1f * m_tw_end_pos.from : _v_from;
                _v_to = -1f * _v_to_right;
                _rot *= -1f;
            }
            else if (_dgs_condi._inter_hearer == e_dgs_inter._portrait_right)
            {
                _v_from = (null != m_tw_end_pos) ? m_tw_end_pos.from : _v_from;
                _v_to = _v_to_right;
                if (null != _ui_bg)
                {
                    Vector3 v = _ui_bg.gameObject.transform.localPosition;
                    v.x *= -1f;
                    _ui_bg.gameObject.transform.localPosition = v;
                }
            }
            _inter = _dgs_condi._inter_hearer;
            _avatar_id = _dgs_condi._hearer;
            _slot_id = 1;
            _b_slot = _dgs_condi._b_slot_hearer;
            _e_friendship = _dgs_condi._e_friendship_hearer;
        }

        // For character portraits, a slot entry replaces the avatar id with the live container's
        // table id and reads its boss flag. If no container is found, the condition's id stays.
        if (false == _dgs_condi._b_image_portrait)
        {
            if (true == _b_slot)
            {
                obj_container t = get_slot_container();
                if (null != t)
                {
                    _avatar_id = t.get_avatar_table_id();
                    _b_boss = t.is_boss();
                }
            }
            if (null != _ui_bg)
            {
                _ui_bg.gameObject.SetActive(false);
            }
        }
        else
        {
            // An image portrait needs a non-empty sprite name and a positive atlas id, otherwise
            // the background is hidden. The avatar texture is hidden in both cases.
            if (false == string.IsNullOrEmpty(_dgs_condi._image_name) && 0 < _dgs_condi._ui_res_image_atl)
            {
                if (null != _ui_bg)
                {
                    _ui_bg.atlas = mgr_gui.singleton.get_ui_atlas(p_condi._ui_res_image_atl);
                    _ui_bg.spriteName = p_condi._image_name;
                    if(null != _ui_bg)
                    {
                        _ui_bg.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (null != _ui_bg)
                {
                    _ui_bg.gameObject.SetActive(false);
                }
            }
            if (null != _tex_avater)
            {
                _tex_avater.gameObject.SetActive(false);
            }
        }

        // The endpoints are written back so the tween in start_panel moves from _v_from to _v_to,
        // and end_panel reverses them.
        if (null != m_tw_end_pos)
        {
            m_tw_end_pos.from = _v_from;
            m_tw_end_pos.to = _v_to;
        }
    }

    /// <summary>
    /// Decides whether this portrait can be reused for a new line. Image portraits compare only the
    /// image. Otherwise a portrait without a character never matches, side and avatar id must
    /// match, and slot and friendship are checked only when p_slot is true.
    /// </summary>
    public bool is_same(dgs_condi p_condi, int p_avatar_id, e_dgs_inter p_inter, bool p_slot, e_friendship p_friend)
    {
        if (true == p_condi._b_image_portrait)
        {
            if (true == is_same_image(p_condi))
            {
                return true;
            }
            return false;
        }
        if (null == _con_owner)
        {
            return false;
        }
        if (_inter != p_inter)
        {
            return false;
        }
        if (_avatar_id != p_avatar_id)
        {
            return false;
        }
        if (false == p_slot)
        {
            return true;
        }
        if (p_slot != _b_slot)
        {
            return false;
        }
        if (p_friend != _e_friendship)
        {
            return false;
        }
        return true;
    }

    public bool is_same_image(dgs_condi p_condi)
    {
        if (p_condi._image_name == _dgs_condi._image_name && p_condi._ui_res_image_atl == _dgs_condi._ui_res_image_atl)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Switches between speaker and hearer. The character moves to that slot's layer; for example,
    /// false gives slot 1 and "layer_portrait_1". Clearing _b_init makes Update redo camera setup
    /// for the new slot.
    /// </summary>
    public void change_speeker(bool p_val)
    {
        _b_speaker = p_val;
        if (true == _b_speaker)
        {
            _slot_id = 0;
        }
        else
        {
            _slot_id = 1;
        }
        int rim_layer = LayerMask.NameToLayer(string.Format("layer_portrait_{0}",_slot_id));
        if (null != _con_owner)
        {
            _con_owner.set_change_avatar_layer(rim_layer);
        }
        _b_init = false;
    }

    /// <summary>
    /// Returns null for non-slot portraits, negative ids or no match. Friends are looked up in the
    /// active team by treating _avatar_id as a team slot index. Any other friendship scans enemies
    /// for one whose get_enemy_some_info equals _avatar_id.
    /// </summary>
    public obj_container get_slot_container()
    {
        if (false == _b_slot)
        {
            return null;
        }
        if (_avatar_id > -1)
        {
            obj_container t = null;
            if (_e_friendship == e_friendship._e_friend)
            {
                obj_control c = mgr_obj.singleton.get_self_control();
                if (null != c)
                {
                    obj_avatar_team team = c.get_active_avatar_team();
                    if (null != team)
                    {
                        t = team.get_avatar_container_from_team_slot(_avatar_id);
                        if (null != t)
                        {
                            return t;
                        }
                    }
                }
            }
            else
            {
                mgr_obj.singleton.get_list_char_by_friendship_no_constrain(e_friendship._e_enemy, ref _lst_temp);
                foreach (obj_container iter in _lst_temp)
                {
                    if (iter.get_enemy_some_info() == _avatar_id)
                    {
                        return iter;
                    }
                }
            }
        }

        return null;
    }

    public override void end_panel()
    {
        // Without both tweens the portrait finishes at once. Otherwise it fades 1 to 0 while
        // moving from _v_to back to _v_from, and the position tween calls finish by name when it
        // completes.
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }
        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start_panel()
    {
        // A fixed depth of 170 is applied before any tween starts. Without both tweens, start runs
        // immediately. Otherwise it fades 0 to 1 along the endpoints set by set_info, and start
        // runs when the position tween ends.
        int depth = 170;
        mgr_gui.adjust_depth(this.gameObject, depth);
        if (null == m_tw_end_alpha)
        {
            start();
            return;
        }
        if (null == m_tw_end_pos)
        {
            start();
            return;
        }
        m_tw_end_alpha.from = 0f;
        m_tw_end_alpha.to = 1f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "start";
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        db_scene scene = mgr_loader.singleton._db_scene;
        // The character is spawned on its slot's portrait layer, under the scene object when one
        // exists and with no parent otherwise. It then goes through set_info.
        int rim_layer = LayerMask.NameToLayer(string.Format("layer_portrait_{0}",_slot_id));
        obj_container c = null;
        if (null != scene)
        {
            c = mgr_obj.singleton.create_char_temp(_avatar_id, rim_layer, scene.gameObject);
        }
        else
        {
            c = mgr_obj.singleton.create_char_temp(_avatar_id, rim_layer, null);
        }
        set_info(c);
        base.start();
    }

    public override void request_finish()
    {
        if (null != _con_owner)
        {
            // A loaded character goes back to "layer_skin" and its timescale-independent animation
            // is stopped before it is removed and destroyed. An unloaded one is flagged so Update
            // deletes it after loading.
            if (true == _con_owner.is_loaded())
            {
                int rim_layer = LayerMask.NameToLayer("layer_skin");
                _con_owner.set_change_avatar_layer(rim_layer);
                if (null != _con_owner._avatar)
                {
                    obj_anim anim = _con_owner._avatar._anim;
                    if (null != anim)
                    {
						anim.stop_no_use_timescale();
                    }
                }
                mgr_obj.singleton.remove_obj_by_cid_no_del(_con_owner.get_cid());
                _con_owner.unload_avatar();
                DestroyObject(_con_owner.gameObject);
            }
            else
            {
                _b_delay_del = true;
            }
        }

        // The camera slot gets its saved FOV back and is disabled whether or not the character was
        // deleted.
        dh_camera cam = mgr_loader.singleton._dh_cam;
        if (null != cam)
        {
            cam.set_rtt_fov(_slot_id, _save_fov);
            cam.set_active_rtt(_slot_id, false);
        }
        base.request_finish();
    }

    /// <summary>
    /// Destroys the background layer and runs the callback first. While a deferred delete is
    /// pending it stops here, and Update later removes the character and calls base.finish.
    /// </summary>
    public override void finish()
    {
        if (null != _bg_layer)
        {
            DestroyObject(_bg_layer);
            _bg_layer = null;
        }
        if (null != _query)
        {
            _query();
        }    

        if (true == _b_delay_del)
        {
            return;
        }

        if (null != _con_owner)
        {
            mgr_obj.singleton.remove_obj_by_cid_no_del(_con_owner.get_cid());
            DestroyObject(_con_owner.gameObject);
            _con_owner = null;
        }
        base.finish();
    }
}
