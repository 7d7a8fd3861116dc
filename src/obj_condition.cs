/*
 * Holds a container's status flags, such as status effects, death, skill use and invincibility,
 * together with a set of AI tuning values. Each query method tests its own subset of the flags, so
 * a flag can block one rule and be ignored by another. The two reset methods clear the runtime
 * flags and leave identity and tuning values untouched.
 */
using UnityEngine;
using ZENVOVIA;

public class obj_condition : MonoBehaviour
{
    public bool _b_self;
    public bool _b_dead;
    public bool _b_leader;
    public e_map_item _e_map_item;
    public e_friendship _e_frinedship;

    public obj_container _con_target;
    public obj_container _con_caster;

    public bool _b_use_skill;
    public bool _b_beaten;
    public bool _b_knockback;
    public bool _b_knockdown;
    public bool _b_stun;
    public bool _b_critical;
    public bool _b_freeze;
    public bool _b_blind;
    public bool _b_silence;
    public bool _b_petrify;
    public bool _b_electricshock;
    public bool _b_sleep;

    public bool _b_invincibility;

    // @data ai common param
    public float _t_keep_dist = 0.5f;
    public float _keep_dist = 5.0f;
    public float _t_expire_keep_dist = 2.0f;
    public float _eps_keep_dist = 1.0f;
    public float _limit_battle_area = 15.0f;
    public float _eps_move = 1f;
    public float _t_expire_dead = 2.0f;

    public float _t_rot_skill = 1.5f;

    public float _t_traking = 0.5f;



	// Use this for initialization
	void Start ()
	{
	
	}

    // Update is called once per frame
    void Update ()
    {
	
	}

    public bool is_beaten()
    {
        if (_b_beaten || _b_knockback || _b_knockdown || _b_stun || _b_critical || _b_freeze || _b_blind
            || _b_silence || _b_petrify || _b_electricshock || _b_sleep)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike is_beaten, this ignores _b_beaten and _b_knockback and counts only lasting status
    /// effects.
    /// </summary>
    public bool is_abnormal()
    {
        if (_b_knockdown || _b_stun || _b_critical || _b_freeze || _b_blind
            || _b_silence || _b_petrify || _b_electricshock || _b_sleep)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stun, blind, silence and plain beaten do not block a new beaten reaction; the other listed
    /// effects do.
    /// </summary>
    public bool is_enable_beaten()
    {
        if (_b_knockback || _b_knockdown || _b_critical || _b_freeze 
            || _b_petrify || _b_electricshock || _b_sleep)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Side, leader, self, map item and the AI parameters are kept. Only targets, skill use, death,
    /// invincibility and the beaten flags are cleared.
    /// </summary>
    public void reset_all()
    {
        _con_target = null;
        _con_caster = null;

        _b_use_skill = false;
        _b_dead = false;

        _b_invincibility = false;

        reset_beaten();
    }

    public void reset_beaten()
    {
        _b_beaten = false;
        _b_knockback = false;
        _b_knockdown = false;
        _b_stun = false;
        _b_critical = false;
        _b_freeze = false;
        _b_blind = false;
        _b_silence = false;
        _b_petrify = false;
        _b_electricshock = false;
        _b_sleep = false;
    }

    /// <summary>
    /// This matches is_beaten plus _b_dead. Any such flag takes control away from the user.
    /// </summary>
    public bool is_control_by_user()
    {
        if (_b_dead || _b_beaten || _b_knockback || _b_knockdown || _b_stun || _b_critical || _b_freeze || _b_blind
            || _b_silence || _b_petrify || _b_electricshock || _b_sleep)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each group of keys is blocked by its own set of active effects. Critical never blocks, and
    /// blind or silence does not block knockback. Keys outside the three groups are always allowed.
    /// </summary>
    public bool is_apply_abnormal(e_buff p_key)
    {
        if ((p_key == e_buff.PT_BLIND) || (p_key == e_buff.PT_SILENCE))
        {
            if (_b_dead || _b_knockback || _b_knockdown || _b_stun || _b_freeze || _b_blind
                || _b_silence || _b_petrify || _b_electricshock || _b_sleep)
            {
                return false;
            }

            return true;
        }
        else if ((p_key == e_buff.PT_KNOCKBACK) || (p_key == e_buff.PT_KNOCKDOWN))
        {
            if (_b_dead || _b_knockback || _b_knockdown || _b_stun || _b_freeze || _b_petrify || _b_electricshock)
            {
                return false;
            }

            return true;
        }
        else if ((p_key == e_buff.PT_ELECTRICSHOCK) || (p_key == e_buff.PT_FREEZING) || (p_key == e_buff.PT_PETRIFY) ||
            (p_key == e_buff.PT_STUN) || (p_key == e_buff.PT_SLEEP))
        {
            if (_b_dead || _b_stun || _b_freeze || _b_petrify || _b_electricshock || _b_sleep)
            {
                return false;
            }

            return true;
        }

        return true;
    }
}
