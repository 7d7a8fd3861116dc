/*
 * Gives an avatar container its skill triggers, its per-second reward reporting and its animation
 * requests. Skill calls go to the in-game SkillManager, and shot_skill records a use time only
 * when the manager accepts the command. added_info adds gold, xp, heal and kill amounts into
 * running totals. While _b_operating is set, request_process_info accumulates Time.deltaTime, so
 * it expects one call per frame. Once more than a second has passed, it turns those totals into a
 * product reward for util_container and a kill record for this container's slot. play_ani wraps an
 * animation id and index into a status message for the avatar.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using FenteRio;
using CodeStage.AntiCheat.ObscuredTypes;
using ZENVOVIA;
using Lidgren.Network;

//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class obj_container : obj_base_tf_pooling
{
    #region skill_attack;
    /// <summary>
    /// Forwards the wait flag to the skill manager for this container.
    /// obj_control.request_skill_wait calls this for every member of the active team, including
    /// dead ones.
    /// </summary>
    public void request_skill_wait(bool p_val)
    {
        SkillManager skMgr = mgr_ingame.singleton.skillManager;
        skMgr.skill_wait(this, p_val);
    }

    /// <summary>
    /// Marks the normal, active and ultimate cooldown slots active on the avatar. Each slot gets
    /// the skill record fetched from user info by that slot's own index. Nothing happens without an
    /// avatar or a skill manager. obj_control.request_apply_cool calls this only for living
    /// members.
    /// </summary>
    public void apply_skill_only_cool()
    {
        if (null == _avatar)
        {
            return;
        }
        SkillManager skMgr = mgr_ingame.singleton.skillManager;
        if (null != skMgr)
        {
            FenteRio.st_skill st_skill = FenteRio.web.singleton._user_info.get_st_skill((uint)info_skill.e_slot_index.NORMAL);             //기본기

            // Only the normal slot logs a missing record. The lookup result is passed to the
            // avatar even when it is null.
            if (st_skill == null)
            {
                log_reporter.Log("st_skill is null, inx : " + (uint)info_skill.e_slot_index.NORMAL, log_reporter.e_channel._02_util);
            }
            _avatar.set_skill_cool_active(info_skill.e_slot_index.NORMAL, true, st_skill);       //기본기 UI활성화

            st_skill = FenteRio.web.singleton._user_info.get_st_skill((uint)info_skill.e_slot_index.ACTIVE);                     //액티브
            _avatar.set_skill_cool_active(info_skill.e_slot_index.ACTIVE, true, st_skill);

            st_skill = FenteRio.web.singleton._user_info.get_st_skill((uint)info_skill.e_slot_index.ULTIMATE);                //필살
            _avatar.set_skill_cool_active(info_skill.e_slot_index.ULTIMATE, true, st_skill);
            
        }
    }

    /// <summary>
    /// Skill charging is asked for only when the container's team type is our_troops, which
    /// obj_control.ready_to_battle__my_team assigns. Other team types and missing avatars or
    /// managers do nothing.
    /// </summary>
    public void request_usable_check_skill()
    {
        if (null == _avatar)  return;
        {
            SkillManager skMgr = mgr_ingame.singleton.skillManager;
            if (null != skMgr)
            {
                if(this.get_team_type() == e_container_team_type.our_troops)
                    skMgr.set_skill_charge(this);       //쿨타임이 지난 경우.. 차지..
            }
        }
    }

   
    //실제 스킬을 발동시키는 "유일한" 지점
    //여기서 check와 실행을 동시에 한다.

    public void shot_skill()
    {
        if (null == _avatar) return;
        {
            SkillManager skMgr = mgr_ingame.singleton.skillManager;
            if (null != skMgr)
            {
                if (_avatar.skill_delegator.can_using_skill_here())     //스킬이 사용가능하면
                {
                    // use_command both validates and fires the skill. Only when it returns true is
                    // Time.time stamped on the last requested skill and request_skill_last called,
                    // so a rejected command leaves the previous time unchanged.
                    if (skMgr.use_command(this) == true)
                    {
                        _avatar.skill_delegator.get_last_requested_skill()._last_time = Time.time;
                        _avatar.request_skill_last();
                    }
                }
            }
        }
    }
    #endregion
}

//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class obj_container : obj_base_tf_pooling
{
    #region information

    /// <summary>
    /// Seconds since the last report. It returns to 0 each time the one-second threshold is passed.
    /// </summary>
    public float _time_info = 0.0f;			// 정보 쌓이는 시간
	/// <summary>
	/// Returns at once without an avatar. While delegate slots are not yet initialized, each call
	/// re-runs the slot update instead of counting time. Only after that check does time
	/// accumulate, and only while _b_operating is set.
	/// </summary>
	public void request_process_info()
	{
        if ( null == _avatar)
        {
            return;
        }

        if ( _avatar.is_finished_delegate_slots_initialize() == false)
        {
            log_reporter.Log("delegate slot is no initailized", log_reporter.e_channel._05_skill);
            _avatar.update_delegate_slot("");    // delegate_slots이 가비지가 되는 경우 다시 update시킴
            // No time is counted in a frame spent re-initializing slots, so reporting waits until
            // the slots are ready.
            return;
        }
        if (_b_operating)
        {
            _time_info += Time.deltaTime;
            // The report fires on the first frame that pushes the total strictly past 1.0 seconds.
            // With frames of 0.4 s the total goes 0.4, 0.8, 1.2, and the third frame reports. The
            // leftover 0.2 is dropped because the timer resets to 0 rather than subtracting 1.
            if (_time_info > 1.0f)
            {
                _time_info = 0.0f;
                // Each total goes through get_delta_info, and the cast to UInt64 or int drops the
                // fraction: 12.7 gold becomes 12.
                UInt64 gold = (UInt64)get_delta_info(_value_gold);
                UInt64 hp = (UInt64)get_delta_info(_value_hp);
                UInt64 xp = (UInt64)get_delta_info(_value_xp);
                int kill = (int)get_delta_info(_value_kill_count);


                // Gold maps to _coin, heal to _lp and xp to _exp. _cash and _xp are sent as 0.
                st_product_reward st_pr = new st_product_reward();
                st_pr._cash = 0;
                st_pr._coin = gold;
                st_pr._lp = hp;
                st_pr._xp = 0;
                st_pr._exp = xp;

                util_container.update_product_reward(st_pr);

                // The kill value is stored in the in-game record under this container's slot
                // index, replacing the previous value for that slot.
                mgr_ingame.singleton._count_slot_record[_slot] = kill;
            }
            else
                return;
        }
    }


    //--------------------------------------------------------------------------------------------------------------
    // 정보 links from UI
    // 각종 수치

    //--------------------------------------------------------------------------------------------------------------
    // 골드 값
    private double _value_gold = 0;

    //--------------------------------------------------------------------------------------------------------------
    // HP 값
    private double _value_hp = 0;					// 힐량

    //--------------------------------------------------------------------------------------------------------------
    // XP 값

    private double _value_xp = 0;

    //--------------------------------------------------------------------------------------------------------------
    // KILL 값
    private double _value_kill_count = 0;

	/// <summary>
	/// Adds the given gold, xp, heal (taken from p_hp1) and kill amounts to the running totals.
	/// request_process_info reads these totals at most once per second.
	/// </summary>
	public void added_info(int p_gold, int p_xp, int p_hp0, int p_hp1, int p_kill_cnt)
    {
        //추가로 넘어온 정보를 모두 가지고 있음.. 매초마다 처리를 하짐..
        _value_gold         += p_gold;
        _value_xp           += p_xp;
        _value_hp           += p_hp1;
        _value_kill_count   += p_kill_cnt;
	}

    //--------------------------------------------------------------------------------------------------------------
    // HP 값
    public double value_hp
    {
        get { return _value_hp; }
        set { _value_hp = value; }
    }

    public double value_miss_user_count = 0;		// 죽은 횟수...

    //--------------------------------------------------------------------------------------------------------------
    // UI로 넘어가는 환경
    private double _info_update_time_slice = 0.0d;
    private double _info_update_time_elapsed = 0.0d;
    private double _info_max_cycles = 0.0d;			 // 1초에 주기 요구 UI update 횟수

    /// <summary>
    /// Logs the call on the test channel, then requests this container's death.
    /// </summary>
    public void sync_dungeon(double p_time)
    {
        log_reporter.Log("sync_dungeon", log_reporter.e_channel._99_test, "black");
        this.request_death();
    }

    /// <summary>
    /// Clears the reward totals, the death count and the time-slice fields. _info_max_cycles is not
    /// reset here, so a divisor already set by get_delta_info carries over.
    /// </summary>
    public void init_info()
    {
        _value_gold = 0;

        _value_hp = 0;					// 힐량
        _value_xp = 0;
        _value_kill_count = 0;
        value_miss_user_count = 0;
        _info_update_time_slice = 0.0d;
        _info_update_time_elapsed = 0.0d;
    }

    //--------------------------------------------------------------------------------------------------------------
    // UI 정보 일정 수준마다 받아가는 곳.

    public double get_delta_info(double p_value)
    {
        // A zero divisor is replaced by 1 and logged, so the division never divides by zero. With
        // the divisor at 1, the value comes back unchanged: 250 gold gives 250.
        if ( _info_max_cycles == 0)     //값을 계산해서 처리 하려 했으나 0이 나오는 경우는 연산에 오류가 있단 말이겠지
        {
            log_reporter.Log("UI Cycle is 0", log_reporter.e_channel._99_test, "black");
            _info_max_cycles = 1;
        }

        return p_value / _info_max_cycles;					//60퍼센트 속도나 60퍼센트 값을 주기에 따른 곱하기가 아니기 때문에 사용.
    }

    #endregion
    //////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    #region animation

	public void play_ani(e_anim p_anim, int p_idx, WrapMode p_mode = WrapMode.Loop, float p_speed = 1.0f)
	{
        if (_avatar == null)
        {
            return;
        }

		mecanimAnimationStatus roommsg = null;
		// A looping wrap mode builds the status from the animation and index alone. Any other wrap
		// mode passes 1 as a third argument.
		if (p_mode == WrapMode.Loop)
		{
			roommsg = new mecanimAnimationStatus(p_anim, p_idx);
		}
		else
		{
			roommsg = new mecanimAnimationStatus(p_anim, p_idx, 1);
        }

		_avatar.setAnimation(roommsg);
    }
    #endregion

}////////////////////////End partial//////////////////////
