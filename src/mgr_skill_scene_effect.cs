/*
 * Pauses the battle scene while one or more characters cast a skill. Each add call registers a
 * caster entry, darkens the map and the other avatars, and freezes their animations. Each frame,
 * Update rebuilds a flag record for every living character and lets each entry mark its caster. It
 * then advances each entry's time-scale state and the shared dark-change state, and applies
 * materials and pause or resume. The session ends through removal by caster, the clear flag or the
 * forced exit time, and clearing restores materials, AI states and Time.timeScale. Nested state
 * classes reach the manager through singleton, so Awake must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

public class mgr_skill_scene_effect : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened component becomes the shared instance.
    /// </summary>
    private static mgr_skill_scene_effect m_singleton;
    public static mgr_skill_scene_effect singleton { get { return m_singleton; } }

    /// <summary>
    /// Handed out through get_char_default_paused_material.
    /// </summary>
    public Material _char_default_paused_material;
    /// <summary>
    /// Installed as the scene's temporary material on the first darkening frame, but only if the
    /// scene isn't already using a temporary material.
    /// </summary>
    public Material _map_default_paused_material;
    public Color _dark_change__dest_color;

    /// <summary>
    /// Blend value returned on every fade-in frame. The normal and fade-out states report 1.0
    /// instead.
    /// </summary>
    public float _dark_change__min_value = 0.2f;

    /// <summary>
    /// One entry per add call. A non-empty list means the effect is in progress, and Update does
    /// nothing while it is empty.
    /// </summary>
    private List<skill_scene_effect_element> _active_skill_scene_effect_list = new List<skill_scene_effect_element>();

    /// <summary>
    /// When true, the next Update clears the whole session. Clearing resets it to false.
    /// </summary>
    private bool _clear_skill_scene_effect_list = false;

    /// <summary>
    /// Replaced, never mutated. Awake installs the normal state, so Update always has a state to
    /// call.
    /// </summary>
    private dark_change_state _dark_change_state;

    // time scale
    private float _orig_time_scale = 1.0f;

    // dark change
    private float _dark_change__start_time;
    private float _dark_change__current_value = 1.0f;

    /// <summary>
    /// Makes the restore work in clear_all_skill_scene_effect run once per session. Add sets it and
    /// clear resets it.
    /// </summary>
    private bool _is_valid_effect;
    /// <summary>
    /// Latest deadline across all casters in the session. Update clears everything once Time.time
    /// passes it, and clear zeroes it so the next add always sets a new one.
    /// </summary>
    private float _force_exit_time;

    /// <summary>
    /// Bit flags ORed into an avatar's record each frame. An avatar named by several entries can
    /// carry several flags at once.
    /// </summary>
    public enum e_skill_ani_state
    {
        _e_none = 0,
        _e_pause = 1 << 0,
        _e_caster = 1 << 1,
        _e_caster_finish_in_this_frame = 1 << 2,
        _e_caster_already_finished = 1 << 3,
        _e_target = 1 << 4,
    }

    private bool _is_first_update_after_add;

    /// <summary>
    /// Installing the normal dark state here means _dark_change_state is never null when Update
    /// first runs.
    /// </summary>
    void Awake()
    {
        m_singleton = this;

        change__dark_change_state(e_dark_change_state.normal);
    }

    public bool is_in_progress()
    {
        if (_active_skill_scene_effect_list.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the first add of a session starts the darkening fade-in. Each call appends a new entry
    /// even for a caster already listed, and the by-caster methods act only on the first match Find
    /// returns.
    /// </summary>
    public void add_skill_scene_effect_element(obj_container p_caster, List<obj_container> p_targets)
    {
        if (_active_skill_scene_effect_list.Count <= 0)
        {
            change__dark_change_state(e_dark_change_state.fade_in);
            _is_first_update_after_add = true;
        }


        skill_scene_effect_element new_element = new skill_scene_effect_element();
        new_element._skill_scene_effect_state = e_skill_scene_effect_state.applying;

        new_element._caster = p_caster;
        new_element._targets = p_targets;
        new_element._start_time = Time.time;
        // Read by is_end, which compares start time plus duration against the current time.
        new_element._duration = Constant.Logic._max_skill_scene_effect_pause_time;

        new_element._time_scale_state = new time_scale_state__normal();
        // Each state links back to its entry so it can read the caster and the target time scale.
        new_element._time_scale_state._owner_element = new_element;
        
        new_element._pause_other_animation_state = new pause_other_animation_state();
        new_element._pause_other_animation_state._owner_element = new_element;

        _active_skill_scene_effect_list.Add(new_element);

        // Deadline is now plus the caster's skill animation length plus 0.5 s, and it only ever
        // moves later. Example: an add at time 10 with a 2 s animation gives 12.5, and a second
        // add at 11 with a 1 s animation leaves it at 12.5.
        float forced_pause_grace_time = 0.5f;
        float max_exit_time = Time.time + p_caster.get_active_skill_ani_length() + forced_pause_grace_time;
        if (_force_exit_time < max_exit_time)
        {
            _force_exit_time = max_exit_time;
        }

        _is_valid_effect = true;
    }

    /// <summary>
    /// Every branch builds a fresh state and resets the start time. A value matching no case leaves
    /// the current state in place.
    /// </summary>
    public void change__dark_change_state(e_dark_change_state p_state)
    {
        switch(p_state)
        {
        case e_dark_change_state.fade_in:
            {
                dark_change_state__fade_in new_state = new dark_change_state__fade_in();
                _dark_change__start_time = Time.time;
                set_dark_change_state(new_state);
            }
            break;

        case e_dark_change_state.fade_out:
            {
                dark_change_state__fade_out new_state = new dark_change_state__fade_out();
                _dark_change__start_time = Time.time;
                set_dark_change_state(new_state);
            }
            break;

        case e_dark_change_state.normal:
            {
                dark_change_state__normal new_state = new dark_change_state__normal();
                _dark_change__start_time = Time.time;
                set_dark_change_state(new_state);
            }
            break;
        }
    }

    /// <summary>
    /// Returns the fixed minimum and does no interpolation over time.
    /// </summary>
    public float get_current_dark_change_blending_value__fade_in()
    {
        float min_value = mgr_skill_scene_effect.singleton._dark_change__min_value;

        return min_value;
    }

    /// <summary>
    /// Always 1.0, so a fade-out hands back to the normal state on its first update.
    /// </summary>
    public float get_current_dark_change_blending_value__fade_out()
    {
        return 1.0f;
    }

    public void set_dark_change_state(dark_change_state p_state)
    {
        _dark_change_state = p_state;
    }

    public Material get_char_default_paused_material()
    {
        return _char_default_paused_material;
    }


    /// <summary>
    /// Per-frame record for one living character. _type starts at _e_none and collects flags from
    /// the entries.
    /// </summary>
    public class skill_scene_effect_avatar_info
    {
        public e_skill_ani_state _type;
        public obj_container _avatar;
    }

    /// <summary>
    /// Builds a fresh list on every call. Returns null and logs an error when there is no self
    /// control or no active team, and returns an empty list when the character query fails.
    /// </summary>
    private List<skill_scene_effect_avatar_info> get_all_avatar_info()
    {
        obj_control a_control = mgr_obj.singleton.get_self_control();
        if (null == a_control)
        {
            log_reporter.ReportError("control is null.");
            return null;
        }

        obj_avatar_team a_active_team = a_control.get_active_avatar_team();
        if (null == a_active_team)
        {
            log_reporter.ReportError("active team is null.");
            return null;
        }

        // avatars
        List<skill_scene_effect_avatar_info> avatar_info_list = new List<skill_scene_effect_avatar_info>();

        List<obj_container> char_list = new List<obj_container>();
        
        bool ok = mgr_obj.singleton.get_list_char_no_dead(ref char_list);
        if (ok)
        {
            foreach (obj_container one in char_list)
            {
                skill_scene_effect_avatar_info avatar_info = new skill_scene_effect_avatar_info();
                avatar_info._avatar = one;
                avatar_info._type = e_skill_ani_state._e_none;

                avatar_info_list.Add(avatar_info);
            }
        }

        return avatar_info_list;
    }

    /// <summary>
    /// Flags are applied again here so that casters that already finished get their previous AI
    /// state back, with ai_use_skill mapped to ai_targeting. Every listed avatar then resumes its
    /// animation and gets its original material back.
    /// </summary>
    private void clear_all_avatar_skill_ani_state()
    {
        List<skill_scene_effect_avatar_info> all_avatar_info_list = get_all_avatar_info();
        if (null == all_avatar_info_list)
        {
            return;
        }

        update__active_effect__pause_other_animation_state(ref all_avatar_info_list);

        foreach (skill_scene_effect_avatar_info one in all_avatar_info_list)
        {
            {
                if (0 != (one._type & e_skill_ani_state._e_caster_already_finished))
                {
                    StateID prev_ai_state_id = one._avatar.get_prev_ai_state_id();
                    if (StateID.ai_use_skill == prev_ai_state_id)
                    {
                        prev_ai_state_id = StateID.ai_targeting;
                    }
                    one._avatar.change_state_ai(prev_ai_state_id);
                }
            }

            one._avatar.resume_animation();
            one._avatar.rollback_material_to_orig();
        }
    }

    /// <summary>
    /// The order matters: the avatar restore reads the entries to rebuild caster flags, so the list
    /// must be cleared only after it. The exit time is zeroed even when there is nothing to clear.
    /// </summary>
    public void clear_all_skill_scene_effect()
    {
        _force_exit_time = 0.0f;

        if (!_is_valid_effect)
        {
            return;
        }

        _is_valid_effect = false;

        change__dark_change_state(e_dark_change_state.normal);

        {
            db_scene a_scene = mgr_loader.singleton._db_scene;
            if (null != a_scene)
            {
                if (a_scene.is_using_temp_material())
                {
                    a_scene.rollback_material_to_orig();
                }
            }
        }

        clear_all_avatar_skill_ani_state();

        _active_skill_scene_effect_list.Clear();
        _clear_skill_scene_effect_list = false;

        // 타임 스케일 원복.
        rollback_to_orig_time_scale();
    }

    /// <summary>
    /// The saved scale is restored first, then replaced by the GUI's double-speed value when that
    /// mode is on.
    /// </summary>
    private void rollback_to_orig_time_scale()
    {
        Time.timeScale = mgr_skill_scene_effect.singleton._orig_time_scale;

        if (mgr_gui.singleton._b_2x)
        {
            Time.timeScale = mgr_gui.singleton._val_2x;
        }
    }

    /// <summary>
    /// The clear and forced-exit checks run before the battle check, so a session can still time
    /// out outside battle. Caster flags are built first because the dark blending and the pause
    /// pass both read them.
    /// </summary>
    void Update()
    {
        if (_active_skill_scene_effect_list.Count <= 0)
        {
            return;
        }

        // 모든 캐릭터들의 스킬 시전 모션 종료
        if (_clear_skill_scene_effect_list || _force_exit_time < Time.time)
        {
            clear_all_skill_scene_effect();
            return;
        }

        if (!util_battle.is_in_battle())
        {
            return;
        }

        List<skill_scene_effect_avatar_info> all_avatar_info_list = get_all_avatar_info();

        // dark change
        bool dark_change_active = false;
        float dark_change_blending_value = 0.0f;

        // Entries write their caster's flags into the fresh records before any material or
        // animation decisions.
        update__active_effect__pause_other_animation_state(ref all_avatar_info_list);
        update__active_effect__time_scale_state();

        // The state writes the active flag and the blend value through ref. The fade-out state may
        // swap itself back to normal during this call.
        _dark_change_state.update(ref dark_change_active, ref dark_change_blending_value);

        if (dark_change_active)
        {
            update__dark_change_blending(dark_change_blending_value, all_avatar_info_list);
        }

        update__pause_other_animation(all_avatar_info_list);

        // 다시 한번 체크
        if (_active_skill_scene_effect_list.Count <= 0)
        {
            clear_all_skill_scene_effect();
        }
    }

    /// <summary>
    /// Walks the entries from last to first. Each entry ORs its caster's flags into the shared
    /// records, which the list reference lets it modify.
    /// </summary>
    private void update__active_effect__pause_other_animation_state(ref List<skill_scene_effect_avatar_info> p_all_avatar_info_list)
    {
        for (int i = _active_skill_scene_effect_list.Count - 1; 0 <= i; --i)
        {
            skill_scene_effect_element one = _active_skill_scene_effect_list[i];
            if (null == _active_skill_scene_effect_list)
            {
                log_reporter.ReportError("skill scene effect element is null.");
                continue;
            }

            one.update__pause_other_animation_state(ref p_all_avatar_info_list);
        }
    }

    private void update__active_effect__time_scale_state()
    {
        for (int i = _active_skill_scene_effect_list.Count - 1; 0 <= i; --i)
        {
            skill_scene_effect_element one = _active_skill_scene_effect_list[i];
            if (null == _active_skill_scene_effect_list)
            {
                log_reporter.ReportError("skill scene effect element is null.");
                continue;
            }

            one.update__time_scale_state();
        }
    }

    /// <summary>
    /// Already-finished is tested before caster, so a finished caster resumes and moves to the wait
    /// state only once, skipping avatars already in it. An avatar whose only flag is
    /// _e_caster_finish_in_this_frame, or that has no flag at all, is paused.
    /// </summary>
    private void update__pause_other_animation(List<skill_scene_effect_avatar_info> p_all_avatar_info_list)
    {
        foreach (skill_scene_effect_avatar_info one in p_all_avatar_info_list)
        {
            if (0 != (one._type & e_skill_ani_state._e_caster_already_finished))
            {
                StateID state_id = one._avatar.get_cur_ai_state_id();
                if (StateID.ai_wait_end_scene_skill_effect != state_id)
                {
                    one._avatar.resume_animation();
                    one._avatar.change_state_ai(StateID.ai_wait_end_scene_skill_effect);
                }
            }
            else if (0 != (one._type & e_skill_ani_state._e_caster))
            {
                one._avatar.resume_animation();
            }
            else
            {
                one._avatar.pause_animation();
            }
        }
    }

    /// <summary>
    /// The scene material is installed once and its blend value is refreshed every frame. Dead
    /// avatars get only a null temporary material. Casters, active or finished, keep their original
    /// material, and all others get a null temporary material plus the blend value.
    /// </summary>
    private void update__dark_change_blending(float p_dark_change_blending_value, List<skill_scene_effect_avatar_info> p_all_avatar_info_list)
    {
        db_scene a_scene = mgr_loader.singleton._db_scene;

        if (!a_scene.is_using_temp_material())
        {
            a_scene.set_temp_material(_map_default_paused_material);
        }

        if (a_scene.is_using_temp_material())
        {
            a_scene.set_temp_material_blending_value(p_dark_change_blending_value);
        }

        foreach (skill_scene_effect_avatar_info one in p_all_avatar_info_list)
        {
            if (one._avatar.is_dead())
            {
                Material null_material = null;
                one._avatar.set_temp_material(null, null_material);
                continue;
            }

            // 스킬을 사용하는 캐릭터는 검은색 효과가 나타나지 않도록 한다.
            if (0 != (one._type & (e_skill_ani_state._e_caster | e_skill_ani_state._e_caster_already_finished)))
            {
                one._avatar.rollback_material_to_orig();
            }
            else
            {
                Material null_material = null;
                one._avatar.set_temp_material(null, null_material);
                one._avatar.set_temp_material_blending_value(p_dark_change_blending_value);
            }
        }
    }

    /// <summary>
    /// Acts on the first entry for this caster and does nothing if there is none. The target scale
    /// is stored before the state change so that the fade-in state can read it.
    /// </summary>
    public void fade_in_time_scale_by_caster(obj_container p_caster, float p_time_scale)
    {
        skill_scene_effect_element find = _active_skill_scene_effect_list.Find(x => x._caster == p_caster);
        if (null == find)
        {
            return;
        }

        find._time_scale = p_time_scale;

        find.change__time_scale_state(e_time_scale_state.fade_in);
    }

    public void fade_out_time_scale_by_caster(obj_container p_caster)
    {
        skill_scene_effect_element find = _active_skill_scene_effect_list.Find(x => x._caster == p_caster);
        if (null == find)
        {
            return;
        }

        find.change__time_scale_state(e_time_scale_state.fade_out);
    }

    /// <summary>
    /// Example: A and B are both applying, and removing A only marks A as already_finished because
    /// B still applies. Removing B then finds nothing applying and clears the session. Removing an
    /// already finished caster again returns early.
    /// </summary>
    public void remove_skill_scene_effect_element_by_caster(obj_container p_caster)
    {
        skill_scene_effect_element find = _active_skill_scene_effect_list.Find(x => x._caster == p_caster);
        if (null == find)
        {
            return;
        }

        if (e_skill_scene_effect_state.already_finished == find._skill_scene_effect_state)
        {
            return;
        }

        find._skill_scene_effect_state = e_skill_scene_effect_state.finish_in_this_frame;

        bool need_wait = false;
        for(int i=0; i<_active_skill_scene_effect_list.Count; ++i)
        {
            skill_scene_effect_element one = _active_skill_scene_effect_list[i];
            if (e_skill_scene_effect_state.applying == one._skill_scene_effect_state)
            {
                need_wait = true;
                break;
            }
        }

        if (!need_wait)
        {
            clear_all_skill_scene_effect();
        }
        else
        {
            find._skill_scene_effect_state = e_skill_scene_effect_state.already_finished;
        }
    }

    /// <summary>
    /// One caster's share of the session: its targets, its timing, its time-scale and pause states,
    /// and its lifecycle state.
    /// </summary>
    public class skill_scene_effect_element
    {
        public obj_container _caster;
        public List<obj_container> _targets;

        public float _start_time;

        /// <summary>
        /// -1 means no value has been set yet. has_time_scale_value accepts only positive values.
        /// </summary>
        public float _time_scale = -1.0f;
        public float _time_scale_blending__start_time;

        public float _duration;
        public pause_other_animation_state _pause_other_animation_state;
        public time_scale_state _time_scale_state;

        public e_skill_scene_effect_state _skill_scene_effect_state;

        public bool has_time_scale_value()
        {
            return (0.0f < _time_scale);
        }

        public bool is_end()
        {
            return (_start_time + _duration < Time.time);
        }

        /// <summary>
        /// Every branch copies the owner from the current state, so _time_scale_state must already
        /// exist, which add ensures.
        /// </summary>
        public void change__time_scale_state(e_time_scale_state p_state)
        {
            switch (p_state)
            {
                case e_time_scale_state.normal:
                    {
                        time_scale_state__normal new_state = new time_scale_state__normal();
                        new_state._owner_element = _time_scale_state._owner_element;

                        _time_scale_blending__start_time = Time.time;

                        set_time_scale_state(new_state);
                    }
                    break;

                case e_time_scale_state.fade_in:
                    {
                        time_scale_state__fade_in new_state = new time_scale_state__fade_in();
                        new_state._owner_element = _time_scale_state._owner_element;

                        _time_scale_blending__start_time = Time.time;

                        // 원래 설정 속도 - AI Timer 에 영향을 주지 않기 위해서...
                        mgr_skill_scene_effect.singleton._orig_time_scale = Time.timeScale;

                        set_time_scale_state(new_state);
                    }
                    break;

                case e_time_scale_state.fade_out:
                    {
                        time_scale_state__fade_out new_state = new time_scale_state__fade_out();
                        new_state._owner_element = _time_scale_state._owner_element;

                        _time_scale_blending__start_time = Time.time;

                        set_time_scale_state(new_state);
                    }
                    break;
            }
        }

        public void set_time_scale_state(time_scale_state p_state)
        {
            _time_scale_state = p_state;
        }

        public void update__pause_other_animation_state(ref List<skill_scene_effect_avatar_info> p_all_avatar_info_list)
        {
            _pause_other_animation_state.update(ref p_all_avatar_info_list);
        }

        public void update__time_scale_state()
        {
            _time_scale_state.update();
        }
    }

    /// <summary>
    /// Turns its entry's lifecycle state into a flag on the caster's record.
    /// </summary>
    public class pause_other_animation_state
    {
        public skill_scene_effect_element _owner_element;

        public pause_other_animation_state()
        {
        }

        public void update(ref List<skill_scene_effect_avatar_info> p_all_avatar_info_list)
        {
            // Matches by reference against the living characters only, so a caster missing from
            // the list gets no flag.
            skill_scene_effect_avatar_info find = p_all_avatar_info_list.Find(x => x._avatar == _owner_element._caster);
            if (null != find)
            {
                if (e_skill_scene_effect_state.applying == _owner_element._skill_scene_effect_state)
                {
                    find._type |= e_skill_ani_state._e_caster;
                }
                else if (e_skill_scene_effect_state.finish_in_this_frame == _owner_element._skill_scene_effect_state)
                {
                    find._type |= e_skill_ani_state._e_caster_finish_in_this_frame;
                }
                else if (e_skill_scene_effect_state.already_finished == _owner_element._skill_scene_effect_state)
                {
                    find._type |= e_skill_ani_state._e_caster_already_finished;
                }
            }
        }
    }

    public enum e_time_scale_state
    {
        normal,
        fade_in,
        fade_out,
    }

    public abstract class time_scale_state
    {
        public skill_scene_effect_element _owner_element;

        public abstract void update();
    }

    public class time_scale_state__normal : time_scale_state
    {
        public time_scale_state__normal()
        {
        }

        public override void update()
        {
        }
    }

    public class time_scale_state__fade_in : time_scale_state
    {
        public time_scale_state__fade_in()
        {
        }

        /// <summary>
        /// The value is fixed at 1, so the target is reached at once. Example: with _time_scale
        /// 0.3, the speed is 1 - 0.7 * 1 = 0.3, which is applied to the caster's animation (not
        /// Time.timeScale) and is ≤ 0.3, so the state switches to normal in the same update.
        /// </summary>
        public override void update()
        {
            float value = 1.0f;
            value = Mathf.Min(value, 1.0f);

            float time_scale = 1.0f - (1.0f - _owner_element._time_scale) * value;
            _owner_element._caster.set_current_ani_speed(time_scale);

            if (time_scale <= _owner_element._time_scale)
            {
                _owner_element.change__time_scale_state(e_time_scale_state.normal);
            }
        }
    }

    public class time_scale_state__fade_out : time_scale_state
    {
        public time_scale_state__fade_out()
        {
        }

        /// <summary>
        /// The value is always 0, so time_scale is 1.0. The first update therefore switches to
        /// normal and sets the caster's animation speed back to 1.
        /// </summary>
        public override void update()
        {
            float value = 1.0f;
            value = 1.0f - Mathf.Min(value, 1.0f);

            float time_scale = 1.0f - (1.0f - _owner_element._time_scale) * value;
            if (1.0f <= time_scale)
            {
                _owner_element.change__time_scale_state(e_time_scale_state.normal);
                _owner_element._caster.set_current_ani_speed(time_scale);
            }
        }
    }

    public abstract class dark_change_state
    {
        public abstract void update(ref bool p_dark_change_active, ref float p_dark_change_blending_value);
    }

    public class dark_change_state__normal : dark_change_state
    {
        public dark_change_state__normal()
        {
        }

        /// <summary>
        /// Reporting inactive makes Update skip the blending pass.
        /// </summary>
        public override void update(ref bool p_dark_change_active, ref float p_dark_change_blending_value)
        {
            p_dark_change_active = false;
            p_dark_change_blending_value = 1.0f;
        }
    }

    public class dark_change_state__fade_in : dark_change_state
    {
        public dark_change_state__fade_in()
        {
        }

        /// <summary>
        /// Reports active with the manager's fixed minimum, and never moves on to another state by
        /// itself.
        /// </summary>
        public override void update(ref bool p_dark_change_active, ref float p_dark_change_blending_value)
        {
            p_dark_change_active = true;
            p_dark_change_blending_value = mgr_skill_scene_effect.singleton.get_current_dark_change_blending_value__fade_in();
        }
    }

    public class dark_change_state__fade_out : dark_change_state
    {
        public dark_change_state__fade_out()
        {
        }

        public override void update(ref bool p_dark_change_active, ref float p_dark_change_blending_value)
        {
            p_dark_change_active = true;
            p_dark_change_blending_value = mgr_skill_scene_effect.singleton.get_current_dark_change_blending_value__fade_out();
            if (Mathf.Approximately(1.0f, p_dark_change_blending_value))
            {
                mgr_skill_scene_effect.singleton.change__dark_change_state(e_dark_change_state.normal);
            }
        }
    }

    public enum e_dark_change_state
    {
        normal,
        fade_in,
        fade_out,
    }

    /// <summary>
    /// An entry starts as applying. On removal it passes through finish_in_this_frame and either
    /// ends as already_finished or triggers a full clear.
    /// </summary>
    public enum e_skill_scene_effect_state
    {
        applying,
        finish_in_this_frame,
        already_finished,
    }
}
