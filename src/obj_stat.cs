/*
 * Keeps a combatant's current HP and works out its stats in layers. build_stat_base reads the
 * avatar's table rows and scales them by character and enchant level into _stat_base. It then
 * calls build_stat_passive, which copies _stat_base into _stat_passive and applies the _unlimited
 * buff bucket. build_stat_result copies _stat_passive into _stat_result, rebuilds the weapon and
 * rune layers, adds them and the combined _keep, _durable and _none buckets, then clamps HP and
 * recalculates skill cost. Buff percents are per mille (scaled by 0.001, so 1000 means +100%). The
 * HP methods change _hp, remove the buffs they consume and ask the GUI manager for floating
 * numbers.
 */
using UnityEngine;
using ZENVOVIA;

public class obj_stat: MonoBehaviour
{
    /// <summary>
    /// Container this stat block belongs to. Start fills it from the same GameObject only when
    /// nothing was assigned, so an assigned owner wins.
    /// </summary>
    public obj_container _con_owner;

    /// <summary>
    /// Avatar table rows are looked up once, on the first build_stat_base call that finds the
    /// avatar. They are then reused until this component is replaced.
    /// </summary>
    private info_avatar _avatar;
    private info_avatar_level _avatar_lvl;
    private info_avatar_enchant _avatar_enchat;

    /// <summary>
    /// Current HP as a whole number. check_hp_max caps it at _stat_result._hp_max, and calc_damage
    /// floors it at 0.
    /// </summary>
    public int _hp;
    /// <summary>
    /// When set by force_max_hp, build_stat_result replaces the computed max HP with _force_max_hp
    /// at the end of every rebuild. No method here clears the flag.
    /// </summary>
    public bool _b_force_max_hp;
    public int _force_max_hp;

    /// <summary>
    /// Final stats read by the get_* accessors. They are only current after build_stat_result has
    /// run.
    /// </summary>
    public storage_stat _stat_result = new storage_stat();

    /// <summary>
    /// Layers feeding _stat_result: _stat_base holds table values, _stat_passive holds base plus
    /// _unlimited buffs, and _stat_weapon and _stat_rune hold equipment sums.
    /// </summary>
    public storage_stat _stat_base = new storage_stat();
    public storage_stat _stat_enchnat = new storage_stat();
    public storage_stat _stat_weapon = new storage_stat();
    public storage_stat _stat_rune = new storage_stat();
    public storage_stat _stat_passive = new storage_stat();
    public storage_stat _stat_durable = new storage_stat();
    public storage_stat _stat_none = new storage_stat();

    /// <summary>
    /// Accumulators that the build_unlimited-style methods copy into a bucket. build_begin and
    /// build_end both clear them, so each bucket must be built between those two calls.
    /// </summary>
    public ZENVOVIA.buff_value _buff_point = new ZENVOVIA.buff_value();
    public ZENVOVIA.buff_value _buff_percent = new ZENVOVIA.buff_value();

    /// <summary>
    /// Buff buckets by duration type. _unlimited feeds build_stat_passive; _keep, _durable and
    /// _none feed build_stat_result; _after_shock feeds calc_hp_after_shock. _result is a shared
    /// scratch sum that build_stat_passive and build_stat_result each refill, so later readers see
    /// whichever build ran last.
    /// </summary>
    public ZENVOVIA.buff_add_value _unlimited = new ZENVOVIA.buff_add_value();
    public ZENVOVIA.buff_add_value _durable = new ZENVOVIA.buff_add_value();
    public ZENVOVIA.buff_add_value _after_shock = new ZENVOVIA.buff_add_value();
    public ZENVOVIA.buff_add_value _keep = new ZENVOVIA.buff_add_value();
    public ZENVOVIA.buff_add_value _none = new ZENVOVIA.buff_add_value();
    public ZENVOVIA.buff_add_value _result = new ZENVOVIA.buff_add_value();

    public storage_stat _stat_pre = new storage_stat();

    // Use this for initialization
    void Start()
    {
        // Fallback so the component works when no owner was wired in the inspector.
        if (null == _con_owner)
        {
            _con_owner = GetComponent<obj_container>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Starts a buff collection pass with empty point and percent accumulators.
    /// </summary>
    public void build_begin()
    {
        _buff_point.clear();
        _buff_percent.clear();
    }

    /// <summary>
    /// Clears the accumulators again so values from this pass cannot leak into the next bucket
    /// build.
    /// </summary>
    public void build_end()
    {
        _buff_point.clear();
        _buff_percent.clear();
    }

    /// <summary>
    /// Builds _stat_base from the avatar table. Each stat is scaled as base + base × (level − 1) ×
    /// level weight, then multiplied by 1 + enchant × enchant weight. Example: ATK 100, level 5 and
    /// weight 0.1 give 100 + 100 × 4 × 0.1 = 140; enchant 2 with weight 0.05 then gives 140 × 1.1 =
    /// 154. It exits early without a table hit, and ends by rebuilding the passive layer.
    /// </summary>
    public void build_stat_base(float _lvl_char, float _lvl_enchant)
    {
        if (null == _con_owner)
        {
            return;
        }

        if (null == _avatar)
        {
            // The lookup only runs while _avatar is null. Once the avatar is found, a missing
            // level or enchant row is not looked up again.
            _avatar = table_avatar.singleton.find_avatar(_con_owner._char._id_avatar);
            if (null == _avatar)
            {
                return;
            }
            _avatar_lvl = table_avatar.singleton.find_avatar_level(_avatar.info_weight_lv_id);
            _avatar_enchat = table_avatar.singleton.find_avatar_enchant(_avatar.info_weight_en_id);
        }

        // Level 1 is the unscaled base, so the level factor starts at zero.
        float lvl_char = _lvl_char - 1;
        float lvl_enchant = _lvl_enchant;
        // Without a level row, the raw avatar values are used unchanged for every character level.
        if (null == _avatar_lvl)
        {            
            _stat_base._atk_speed = _avatar.info_atk_speed;
            _stat_base._atk = _avatar.info_ATK;
            _stat_base._phy_def = _avatar.info_PHY_DEF;
            _stat_base._mag_def = _avatar.info_MAG_DEF;
            _stat_base._hp_max = _avatar.info_HP;
            _stat_base._recovery_hp = _avatar.info_RECOVERY_HP;
            _stat_base._critical_damage = _avatar.info_critical_damage;
            _stat_base._critical_rate = _avatar.info_critical_rate;
            _stat_base._dodge_rate = _avatar.info_dodge_rate;
            _stat_base._hit_rate = _avatar.info_hit_rate;
        }
        else
        {
            // Attack speed takes no level or enchant scaling in either branch.
            _stat_base._atk_speed = _avatar.info_atk_speed;
            _stat_base._atk = _avatar.info_ATK + ((float)_avatar.info_ATK * (float)lvl_char * _avatar_lvl.info_ATK);
            _stat_base._phy_def = _avatar.info_PHY_DEF + ((float)_avatar.info_PHY_DEF * (float)lvl_char * _avatar_lvl.info_PHY_DEF);
            _stat_base._mag_def = _avatar.info_MAG_DEF + ((float)_avatar.info_MAG_DEF * (float)lvl_char * _avatar_lvl.info_MAG_DEF);
            _stat_base._hp_max = _avatar.info_HP + ((float)_avatar.info_HP * (float)lvl_char * _avatar_lvl.info_HP);
            _stat_base._recovery_hp = _avatar.info_RECOVERY_HP + ((float)_avatar.info_RECOVERY_HP * (float)lvl_char * _avatar_lvl.info_RECOVERY_HP);
            _stat_base._critical_damage = _avatar.info_critical_damage + ((float)_avatar.info_critical_damage * (float)lvl_char * _avatar_lvl.info_critical_damage);
            _stat_base._critical_rate = _avatar.info_critical_rate + ((float)_avatar.info_critical_rate * (float)lvl_char * _avatar_lvl.info_critical_rate);
            _stat_base._dodge_rate = _avatar.info_dodge_rate + ((float)_avatar.info_dodge_rate * (float)lvl_char * _avatar_lvl.info_dodge_rate);
            _stat_base._hit_rate = _avatar.info_hit_rate + ((float)_avatar.info_hit_rate * (float)lvl_char * _avatar_lvl.info_hit_rate);
        }

        // Without an enchant row the method returns here, so _stat_passive is not rebuilt on this
        // path.
        if (null == _avatar_enchat)
        {
            return;
        }

        _stat_base._atk = _stat_base._atk * (1 + (lvl_enchant * _avatar_enchat.info_ATK));
        _stat_base._phy_def = _stat_base._phy_def * (1 + (lvl_enchant * _avatar_enchat.info_PHY_DEF));
        _stat_base._mag_def = _stat_base._mag_def * (1 + (lvl_enchant * _avatar_enchat.info_MAG_DEF));
        _stat_base._hp_max = _stat_base._hp_max * (1 + (lvl_enchant * _avatar_enchat.info_HP));
        _stat_base._recovery_hp = _stat_base._recovery_hp * (1 + (lvl_enchant * _avatar_enchat.info_RECOVERY_HP));
        _stat_base._critical_damage = _stat_base._critical_damage * (1 + (lvl_enchant * _avatar_enchat.info_critical_damage));
        _stat_base._critical_rate = _stat_base._critical_rate * (1 + (lvl_enchant * _avatar_enchat.info_critical_rate));
        _stat_base._dodge_rate = _stat_base._dodge_rate * (1 + (lvl_enchant * _avatar_enchat.info_dodge_rate));
        _stat_base._hit_rate = _stat_base._hit_rate * (1 + (lvl_enchant * _avatar_enchat.info_hit_rate));

        // Keeps the passive layer in step with the freshly built base.
        build_stat_passive();
    }

    /// <summary>
    /// Applies only the _unlimited bucket on top of _stat_base. Most stats use (value + point) × (1
    /// + percent × 0.001). For example, critical rate 50 with point 10 and percent 200 gives 60 ×
    /// 1.2 = 72.
    /// </summary>
    public void build_stat_passive()
    {
        // Cleared first so the sum holds only this pass's _unlimited buffs.
        _result.clear();
        _result.add(_unlimited);

        _stat_passive.clear();
        _stat_passive.copy(_stat_base);

        _stat_passive._add_phy_damage = (_stat_passive._add_phy_damage + _result._point.GD_ADD_PHY_DAMAGE) * (1 + (_result._percent.GD_ADD_PHY_DAMAGE * 0.001f));
        _stat_passive._add_mag_damage = (_stat_passive._add_mag_damage + _result._point.GD_ADD_MAG_DAMAGE) * (1 + (_result._percent.GD_ADD_MAG_DAMAGE * 0.001f));
        _stat_passive._atk = _stat_passive._atk + _result._point.GD_ATK;
        // Attack rate gets the raw percent added with no 0.001 scaling, unlike most other stats.
        _stat_passive._atk_rate = _stat_passive._atk_rate + _result._percent.GD_ATK;
        // Attack speed points are scaled by 0.1, so point 5 adds 0.5.
        _stat_passive._atk_speed = _stat_passive._atk_speed + (_result._point.GD_ATK_SPEED * 0.1f);
        // Attack speed rate and damage rate are assigned, not added. Any value copied from
        // _stat_base is replaced by the buff percent × 0.001.
        _stat_passive._atk_speed_rate = (_result._percent.GD_ATK_SPEED * 0.001f);
        _stat_passive._cool_time_group = (_stat_passive._cool_time_group + _result._point.GD_COOL_TIME_GROUP) * (1 + (_result._percent.GD_COOL_TIME_GROUP * 0.001f));
        _stat_passive._critical_rate = (_stat_passive._critical_rate + _result._point.GD_CRITICAL_RATE) * (1 + (_result._percent.GD_CRITICAL_RATE * 0.001f));
        _stat_passive._critical_damage = (_stat_passive._critical_damage + _result._point.GD_CRITICAL_DAMAGE) * (1 + (_result._percent.GD_CRITICAL_DAMAGE * 0.001f));
        _stat_passive._damage_rate = (_result._percent.GD_DAMAGE_RATE * 0.001f);
        _stat_passive._phy_def = (_stat_passive._phy_def + _result._point.GD_PHY_DEF) * (1 + (_result._percent.GD_PHY_DEF * 0.001f));
        _stat_passive._mag_def = (_stat_passive._mag_def + _result._point.GD_MAG_DEF) * (1 + (_result._percent.GD_MAG_DEF * 0.001f));
        _stat_passive._dodge_rate = (_stat_passive._dodge_rate + _result._point.GD_DODGE_RATE) * (1 + (_result._percent.GD_DODGE_RATE * 0.001f));
        _stat_passive._fightback = (_stat_passive._fightback + _result._point.GD_FIGHTBACK) * (1 + (_result._percent.GD_FIGHTBACK * 0.001f));
        _stat_passive._hit_rate = (_stat_passive._hit_rate + _result._point.GD_HIT_RATE) * (1 + (_result._percent.GD_HIT_RATE * 0.001f));
        _stat_passive._hp_from_atk = _stat_passive._hp_from_atk + _result._point.GD_HP_FROM_ATK;
        // HP-from-damage gets the raw percent added. calc_hp_from_dam applies the 0.001 scaling
        // later.
        _stat_passive._hp_from_dam = _stat_passive._hp_from_dam + _result._percent.GD_HP_FROM_DAM;
        _stat_passive._hp_max = (_stat_passive._hp_max + _result._point.GD_HP_MAX) * (1 + (_result._percent.GD_HP_MAX * 0.001f));
        _stat_passive._move_speed = (_stat_passive._move_speed + _result._point.GD_MOVE_SPEED) * (1 + (_result._percent.GD_MOVE_SPEED * 0.001f));
        _stat_passive._multiple_element = (_stat_passive._multiple_element + _result._point.GD_MULTI_ELEMENT) * (1 + (_result._percent.GD_MULTI_ELEMENT * 0.001f));
        _stat_passive._recovery_hp = (_stat_passive._recovery_hp + _result._point.GD_RECOVERY_HP) * (1 + (_result._percent.GD_RECOVERY_HP * 0.001f));
        _stat_passive._lucky_coin = (_stat_passive._lucky_coin + _result._point.GD_LUCKY_COIN) * (1 + (_result._percent.GD_LUCKY_COIN * 0.001f));
        _stat_passive._lucky_avatar = (_stat_passive._lucky_avatar + _result._point.GD_LUCKY_AVATAR) * (1 + (_result._percent.GD_LUCKY_AVATAR * 0.001f));
        _stat_passive._lucky_item = (_stat_passive._lucky_item + _result._point.GD_LUCKY_ITEM) * (1 + (_result._percent.GD_LUCKY_ITEM * 0.001f));
        _stat_passive._lucky_exp = (_stat_passive._lucky_exp + _result._point.GD_LUCKY_EXP) * (1 + (_result._percent.GD_LUCKY_EXP * 0.001f));
        _stat_passive._lucky_exp_rank = (_stat_passive._lucky_exp_rank + _result._point.GD_LUCKY_EXP_RANK) * (1 + (_result._percent.GD_LUCKY_EXP_RANK * 0.001f));
        _stat_passive._reduce_damage_rate = (_stat_passive._reduce_damage_rate + _result._point.GD_REDUCE_DAMAGE_RATE) * (1 + (_result._percent.GD_REDUCE_DAMAGE_RATE * 0.001f));
    }

    /// <summary>
    /// Each of the five bucket builders clears its bucket and then fills it from the current
    /// accumulators. Calling one outside a build_begin/build_end pass takes whatever the
    /// accumulators hold at that moment.
    /// </summary>
    public void build_unlimited()
    {
        _unlimited.clear();
        _unlimited.set_percent(_buff_percent);
        _unlimited.set_point(_buff_point);
    }

    public void build_after_shock()
    {
        _after_shock.clear();
        _after_shock.set_percent(_buff_percent);
        _after_shock.set_point(_buff_point);
    }

    public void build_keep()
    {
        _keep.clear();
        _keep.set_percent(_buff_percent);
        _keep.set_point(_buff_point);
    }

    public void build_durable()
    {
        _durable.clear();
        _durable.set_percent(_buff_percent);
        _durable.set_point(_buff_point);
    }

    public void build_none()
    {
        _none.clear();
        _none.set_percent(_buff_percent);
        _none.set_point(_buff_point);
    }

    /// <summary>
    /// Adds the equipped weapon's stats. A missing or default weapon leaves the layer cleared, so
    /// it adds nothing.
    /// </summary>
    public void build_stat_weapon()
    {
        _stat_weapon.clear();

        char_item itm = _con_owner._cur_weapon_item;
        if (null != itm && !itm.is_default_weapon())
        {
            // The weapon's attack speed rate is stored raw. build_stat_result scales it by 0.001
            // together with the buff percent.
            _stat_weapon._atk_speed_rate = itm.get_atk_speed_rate();
            _stat_weapon._atk = itm.get_atk();
            _stat_weapon._phy_def = itm.get_phy_def();
            _stat_weapon._mag_def = itm.get_mag_def();
            _stat_weapon._hp_max = itm.get_hp();
            _stat_weapon._recovery_hp = itm.get_recovery_hp();
            _stat_weapon._critical_damage = itm.get_critical_damage();
            _stat_weapon._critical_rate = itm.get_critical_rate();
            _stat_weapon._dodge_rate = itm.get_dodge_rate();
            _stat_weapon._hit_rate = itm.get_hit_rate();
        }
        else
        {

        }
    }

    /// <summary>
    /// Sums stats from the consumable items listed in the owner's enchant material row. Each slot
    /// counts only when its id is non-zero, the owner has that slot equipped and the item table has
    /// the id. Missing material info leaves the layer cleared.
    /// </summary>
    public void build_stat_rune()
    {
        _stat_rune.clear();

        info_avatar_enchant_material mat_info = _con_owner.get_info_avatar_enchant_material();
        if (null == mat_info)
        {
            return;
        }

        for (int i = 0; i < mat_info.info_consume_item_id.Length; ++i)
        {
            int id = mat_info.info_consume_item_id[i];
            if (0 == id)
            {
                continue;
            }

            // Slot index i is the key for the equipped check, so list position matters, not just
            // the id.
            if (!_con_owner.has_equiped_enchant_item(i))
            {
                continue;
            }

            info_consume_item itm_info = table_consume_item.singleton.get_info_consume_item(id);
            if (null != itm_info)
            {
                _stat_rune._atk_speed_rate = _stat_rune._atk_speed_rate + itm_info.info_atk_speed_rate;
                _stat_rune._atk = _stat_rune._atk + itm_info.info_ATK;
                _stat_rune._phy_def = _stat_rune._phy_def + itm_info.info_PHY_DEF;
                _stat_rune._mag_def = _stat_rune._mag_def + itm_info.info_MAG_DEF;
                _stat_rune._hp_max = _stat_rune._hp_max + itm_info.info_HP;
                _stat_rune._recovery_hp = _stat_rune._recovery_hp + itm_info.info_RECOVERY_HP;
                _stat_rune._critical_damage = _stat_rune._critical_damage + itm_info.info_critical_damage;
                _stat_rune._critical_rate = _stat_rune._critical_rate + itm_info.info_critical_rate;
                _stat_rune._dodge_rate = _stat_rune._dodge_rate + itm_info.info_dodge_rate;
                _stat_rune._hit_rate = _stat_rune._hit_rate + itm_info.info_hit_rate;
            }
        }
    }

    /// <summary>
    /// Final stat rebuild. It sums the _keep, _durable and _none buckets into _result and starts
    /// from _stat_passive. Weapon and rune values are added only to attack, attack rates, critical,
    /// defences, dodge, hit, max HP, recovery and damage reduction; the remaining stats get buffs
    /// only. It must run after build_stat_base, because it reads _stat_passive as last built.
    /// </summary>
    public void build_stat_result()
    {
        _result.clear();
        _result.add(_keep);
        _result.add(_durable);
        _result.add(_none);

        _stat_result.clear();
        _stat_result.copy(_stat_passive);

        // The weapon and rune layers are rebuilt on every result pass, so equipment changes show
        // up without a separate call.
        build_stat_weapon();
        build_stat_rune();

        _stat_result._add_phy_damage = (_stat_result._add_phy_damage + _result._point.GD_ADD_PHY_DAMAGE) * (1 + (_result._percent.GD_ADD_PHY_DAMAGE * 0.001f));
        _stat_result._add_mag_damage = (_stat_result._add_mag_damage + _result._point.GD_ADD_MAG_DAMAGE) * (1 + (_result._percent.GD_ADD_MAG_DAMAGE * 0.001f));
        _stat_result._atk = _stat_result._atk + _stat_weapon._atk + _stat_rune._atk + _result._point.GD_ATK;
        _stat_result._atk_rate = _stat_result._atk_rate + _stat_weapon._atk_rate + _stat_rune._atk_rate + _result._percent.GD_ATK;
        _stat_result._atk_speed = _stat_result._atk_speed + _stat_weapon._atk_speed + _stat_rune._atk_speed + (_result._point.GD_ATK_SPEED * 0.1f);
        // Weapon, rune and buff rates are added before the 0.001 scaling. For example, 100 + 50 +
        // 0 adds 0.15.
        _stat_result._atk_speed_rate = _stat_result._atk_speed_rate + (_result._percent.GD_ATK_SPEED + _stat_weapon._atk_speed_rate + _stat_rune._atk_speed_rate) * 0.001f;
        _stat_result._cool_time_group = (_stat_result._cool_time_group + _result._point.GD_COOL_TIME_GROUP) * (1 + (_result._percent.GD_COOL_TIME_GROUP * 0.001f));
        _stat_result._critical_rate = (_stat_result._critical_rate + _stat_weapon._critical_rate + _stat_rune._critical_rate + _result._point.GD_CRITICAL_RATE) * (1 + (_result._percent.GD_CRITICAL_RATE * 0.001f));
        _stat_result._critical_damage = (_stat_result._critical_damage + _stat_weapon._critical_damage + _stat_rune._critical_damage + _result._point.GD_CRITICAL_DAMAGE) * (1 + (_result._percent.GD_CRITICAL_DAMAGE * 0.001f));
        // Unlike the passive layer, this adds to the copied damage rate instead of replacing it.
        _stat_result._damage_rate = _stat_result._damage_rate + (_result._percent.GD_DAMAGE_RATE * 0.001f);
        _stat_result._phy_def = (_stat_result._phy_def + _stat_weapon._phy_def + _stat_rune._phy_def + _result._point.GD_PHY_DEF) * (1 + (_result._percent.GD_PHY_DEF * 0.001f));
        _stat_result._mag_def = (_stat_result._mag_def + _stat_weapon._mag_def + _stat_rune._mag_def + _result._point.GD_MAG_DEF) * (1 + (_result._percent.GD_MAG_DEF * 0.001f));
        _stat_result._dodge_rate = (_stat_result._dodge_rate + _stat_weapon._dodge_rate + _stat_rune._dodge_rate + _result._point.GD_DODGE_RATE) * (1 + (_result._percent.GD_DODGE_RATE * 0.001f));
        _stat_result._fightback = (_stat_result._fightback + _result._point.GD_FIGHTBACK) * (1 + (_result._percent.GD_FIGHTBACK * 0.001f));
        _stat_result._hit_rate = (_stat_result._hit_rate + _stat_weapon._hit_rate + _stat_rune._hit_rate + _result._point.GD_HIT_RATE) * (1 + (_result._percent.GD_HIT_RATE * 0.001f));
        _stat_result._hp_from_atk = _stat_result._hp_from_atk + _result._point.GD_HP_FROM_ATK;
        _stat_result._hp_from_dam = _stat_result._hp_from_dam + _result._percent.GD_HP_FROM_DAM;
        _stat_result._hp_max = (_stat_result._hp_max + _stat_weapon._hp_max + _stat_rune._hp_max + _result._point.GD_HP_MAX) * (1 + (_result._percent.GD_HP_MAX * 0.001f));
        _stat_result._move_speed = (_stat_result._move_speed + _result._point.GD_MOVE_SPEED) * (1 + (_result._percent.GD_MOVE_SPEED * 0.001f));
        _stat_result._multiple_element = (_stat_result._multiple_element + _result._point.GD_MULTI_ELEMENT) * (1 + (_result._percent.GD_MULTI_ELEMENT * 0.001f));
        _stat_result._recovery_hp = (_stat_result._recovery_hp + _stat_weapon._recovery_hp + _stat_rune._recovery_hp + _result._point.GD_RECOVERY_HP) * (1 + (_result._percent.GD_RECOVERY_HP * 0.001f));

        _stat_result._lucky_coin = (_stat_result._lucky_coin + _result._point.GD_LUCKY_COIN) * (1 + (_result._percent.GD_LUCKY_COIN * 0.001f));
        _stat_result._lucky_avatar = (_stat_result._lucky_avatar + _result._point.GD_LUCKY_AVATAR) * (1 + (_result._percent.GD_LUCKY_AVATAR * 0.001f));
        _stat_result._lucky_item = (_stat_result._lucky_item + _result._point.GD_LUCKY_ITEM) * (1 + (_result._percent.GD_LUCKY_ITEM * 0.001f));
        _stat_result._lucky_exp = (_stat_result._lucky_exp + _result._point.GD_LUCKY_EXP) * (1 + (_result._percent.GD_LUCKY_EXP * 0.001f));
        _stat_result._lucky_exp_rank = (_stat_result._lucky_exp_rank + _result._point.GD_LUCKY_EXP_RANK) * (1 + (_result._percent.GD_LUCKY_EXP_RANK * 0.001f));
        _stat_result._reduce_damage_rate = (_stat_result._reduce_damage_rate + _stat_weapon._reduce_damage_rate + _stat_rune._reduce_damage_rate + _result._point.GD_REDUCE_DAMAGE_RATE) * (1 + (_result._percent.GD_REDUCE_DAMAGE_RATE * 0.001f));

        // A forced max HP overrides everything computed above, including weapon, rune and percent
        // bonuses.
        if (_b_force_max_hp)
        {
            _stat_result._hp_max = _force_max_hp;
        }

        // Clamping comes after the max HP is final, and the cost recalculation reads the _result
        // just built. The order of these two calls matters.
        check_hp_max();
        calc_mp();
    }    

    public string get_hp_string()
    {
        return _hp.ToString();
    }

    public string get_base_hp_max_string()
    {
        return get_base_hp_max().ToString();
    }

    public int get_base_hp_max()
    {
        int hp_max = (int)_stat_base._hp_max;
        return hp_max;
    }

    /// <summary>
    /// Returns an empty string when the bonus is zero or negative, so the UI shows no bonus text
    /// rather than a penalty. The int cast truncates: a result of 154.7 over a base of 140 gives
    /// 14.
    /// </summary>
    public string get_hp_max_additional_string()
    {
        int hp_additional = (int)(_stat_result._hp_max - _stat_base._hp_max);
        if (0 >= hp_additional)
        {
            return string.Empty;
        }

        return hp_additional.ToString();
    }

    public int get_base_atk()
    {
        int atk = (int)_stat_base._atk;
        return atk;
    }

    public string get_base_atk_string()
    {
        return get_base_atk().ToString();
    }

    /// <summary>
    /// Difference between final and base attack, truncated toward zero. The other *_additional
    /// methods below follow the same pattern for their stats.
    /// </summary>
    public int get_atk_additional()
    {
        int atk_additional = (int)(_stat_result._atk - _stat_base._atk);
        return atk_additional;
    }

    /// <summary>
    /// As with HP, a zero or negative difference becomes an empty string. Every *_additional_string
    /// method below does the same.
    /// </summary>
    public string get_atk_additional_string()
    {
        int atk_additional = get_atk_additional();
        if (0 >= atk_additional)
        {
            return string.Empty;
        }

        return atk_additional.ToString();
    }

    public int get_base_phy_def()
    {
        int phy_def = (int)_stat_base._phy_def;
        return phy_def;
    }

    public int get_phy_def_additional()
    {
        int phy_def_additional = (int)(_stat_result._phy_def - _stat_base._phy_def);
        return phy_def_additional;
    }

    public int get_base_mag_def()
    {
        int mag_def = (int)_stat_base._mag_def;
        return mag_def;
    }

    public int get_mag_def_additional()
    {
        int mag_def_addtional = (int)(_stat_result._mag_def - _stat_base._mag_def);
        return mag_def_addtional;
    }

    public string get_base_phy_def_string()
    {
        return get_base_phy_def().ToString();
    }

    public string get_phy_def_additional_string()
    {
        int phy_def_additional = get_phy_def_additional();
        if (0 >= phy_def_additional)
        {
            return string.Empty;
        }

        return phy_def_additional.ToString();
    }

    public string get_base_mag_def_string()
    {
        return get_base_mag_def().ToString();
    }

    public string get_mag_def_additional_string()
    {
        int mag_def_additional = get_mag_def_additional();
        if (0 >= mag_def_additional)
        {
            return string.Empty;
        }

        return mag_def_additional.ToString();
    }

    public int get_base_recovery()
    {
        int recovery_hp = (int)_stat_base._recovery_hp;
        return recovery_hp;
    }

    public string get_base_recovery_string()
    {
        return get_base_recovery().ToString();
    }

    public int get_recovery_additional()
    {
        int recovery_hp_additional = (int)(_stat_result._recovery_hp - _stat_base._recovery_hp);
        return recovery_hp_additional;
    }

    public string get_recovery_additional_string()
    {
        int recovery_hp_additional = get_recovery_additional();
        if (0 >= recovery_hp_additional)
        {
            return string.Empty;
        }

        return recovery_hp_additional.ToString();
    }

    public int get_base_critical_damage()
    {
        int critical_damage = (int)_stat_base._critical_damage;
        return critical_damage;
    }

    public string get_base_critical_damage_string()
    {
        return get_base_critical_damage().ToString();
    }

    public int get_critical_damage_additional()
    {
        int critical_damage_additional = (int)(_stat_result._critical_damage - _stat_base._critical_damage);
        return critical_damage_additional;
    }

    public string get_critical_damage_additional_string()
    {
        int critical_damage_additional = get_critical_damage_additional();
        if (0 >= critical_damage_additional)
        {
            return string.Empty;
        }

        return critical_damage_additional.ToString();
    }

    public int get_base_critical_rate()
    {
        int critical_rate = (int)_stat_base._critical_rate;
        return critical_rate;
    }

    public string get_base_critical_rate_string()
    {
        return get_base_critical_rate().ToString();
    }

    public int get_critical_rate_additional()
    {
        int critical_rate_additional = (int)(_stat_result._critical_rate - _stat_base._critical_rate);
        return critical_rate_additional;
    }

    public string get_critical_rate_additional_string()
    {
        int critical_rate_additional = get_critical_rate_additional();
        if (0 >= critical_rate_additional)
        {
            return string.Empty;
        }

        return critical_rate_additional.ToString();
    }

    public int get_base_hit_rate()
    {
        int hit_rate = (int)_stat_base._hit_rate;
        return hit_rate;
    }

    public string get_base_hit_rate_string()
    {
        return get_base_hit_rate().ToString();
    }

    public int get_hit_rate_additional()
    {
        int hit_rate_additional = (int)(_stat_result._hit_rate - _stat_base._hit_rate);
        return hit_rate_additional;
    }

    public string get_hit_rate_additional_string()
    {
        int hit_rate_additional = get_hit_rate_additional();
        if (0 >= hit_rate_additional)
        {
            return string.Empty;
        }

        return hit_rate_additional.ToString();
    }

    public int get_base_dodge_rate()
    {
        int dodge_rate = (int)_stat_base._dodge_rate;
        return dodge_rate;
    }

    public string get_base_dodge_rate_string()
    {
        return get_base_dodge_rate().ToString();
    }

    public int get_dodge_rate_additional()
    {
        int dodge_rate_additional = (int)(_stat_result._dodge_rate - _stat_base._dodge_rate);
        return dodge_rate_additional;
    }

    public string get_dodge_rate_additional_string()
    {
        int dodge_rate_additional = get_dodge_rate_additional();
        if (0 >= dodge_rate_additional)
        {
            return string.Empty;
        }

        return dodge_rate_additional.ToString();
    }

    /// <summary>
    /// Reads _stat_base._atk_speed_rate, which build_stat_base never sets, so this shows the value
    /// _stat_base holds.
    /// </summary>
    public int get_base_atk_speed_rate()
    {
        int atk_speed_rate = (int)_stat_base._atk_speed_rate;
        return atk_speed_rate;
    }

    public string get_base_atk_speed_rate_string()
    {
        return get_base_atk_speed_rate().ToString();
    }

    public int get_atk_speed_rate_additional()
    {
        int atk_speed_rate_additional = (int)(_stat_result._atk_speed_rate - _stat_base._atk_speed_rate);
        return atk_speed_rate_additional;
    }

    public string get_atk_speed_rate_additional_string()
    {
        int atk_speed_rate_additional = get_atk_speed_rate_additional();
        if (0 >= atk_speed_rate_additional)
        {
            return string.Empty;
        }

        return atk_speed_rate_additional.ToString();
    }

    public int get_base_atk_speed()
    {
        int atk_speed = (int)_stat_base._atk_speed;
        return atk_speed;
    }

    public string get_base_atk_speed_string()
    {
        return get_base_atk_speed().ToString();
    }

    public int get_atk_speed_additional()
    {
        int atk_speed_additional = (int)(_stat_result._atk_speed - _stat_base._atk_speed);
        return atk_speed_additional;
    }

    public string get_atk_speed_additional_string()
    {
        int atk_speed_additional = get_atk_speed_additional();
        if (0 >= atk_speed_additional)
        {
            return string.Empty;
        }

        return atk_speed_additional.ToString();
    }

    /// <summary>
    /// Only lowers HP when it exceeds the current max; it never raises it. A max lowered by a
    /// rebuild drops current HP to the new max.
    /// </summary>
    public void check_hp_max()
    {
        if (_hp > _stat_result._hp_max)
        {
            _hp = (int)_stat_result._hp_max;
        }
    }

    /// <summary>
    /// Skill cost is the flat cost buff plus the active skill's table cost × cost percent × 0.001.
    /// For example, point 0, table cost 200 and percent 500 give 100. This expects the owner to
    /// have an active skill with info.
    /// </summary>
    public void calc_mp()
    {
        int mp = (int)(_result._point.GD_COST + ((float)_con_owner._skill._active._info.get_skill_cost() * (float)_result._percent.GD_COST * (float)0.001f));

        // Only a positive result is applied. The cost buff is then zeroed in _result and its
        // NONE-type entry is removed, so it is used once; a zero or negative result changes
        // nothing.
        if (0 < mp)
        {
            _con_owner.set_active_skill_cost(mp);
            _result._point.GD_COST = 0;
            _result._percent.GD_COST = 0;

            _con_owner.remove_buff(ZENVOVIA.e_buff.GD_COST, e_buff_durable.NONE);
        }
    }

    /// <summary>
    /// Heals from the _after_shock bucket: flat points plus max HP × percent × 0.001. For example,
    /// max 1000, percent 50 and point 20 heal 70. It returns the gain actually kept after clamping,
    /// which can be less than the heal.
    /// </summary>
    public int calc_hp_after_shock()
    {
        int pre_hp = _hp;

        int hp = (int)(_after_shock._point.GD_HP + (_stat_result._hp_max * _after_shock._percent.GD_HP * 0.001f));
        if (hp > 0)
        {
            _hp += hp;
            check_hp_max();
        }
        else
        {

        }

        // The delta is measured after clamping, so a full-HP target shows no number.
        request_ui_changed_hp_recover_value(_hp - pre_hp);
        return _hp - pre_hp;
    }

    /// <summary>
    /// Heals from the GD_HP values in _result as last built. On a positive heal the caster's active
    /// skill cost is set to 0. The NONE-type GD_HP buff is removed even when no healing happened.
    /// </summary>
    public void calc_hp_normal(obj_container p_caster)
    {
        int hp = (int)(_result._point.GD_HP + (_stat_result._hp_max * _result._percent.GD_HP * 0.001f));
        if (hp > 0)
        {
            _hp += hp;
            check_hp_max();

            if (p_caster != null)
            {
                p_caster.set_active_skill_cost(0);

            }

        }
        else
        {

        }

        _con_owner.remove_buff(e_buff.GD_HP, e_buff_durable.NONE);
    }

    /// <summary>
    /// Runs the buff heal and then the attack heal, reporting their combined gain once so the UI
    /// shows one number rather than two.
    /// </summary>
    public int calc_hp(obj_container p_caster)
    {
        int pre_hp = _hp;
        calc_hp_normal(p_caster);
        calc_hp_from_atk(p_caster);
        request_ui_changed_hp_recover_value(_hp - pre_hp);
        return _hp - pre_hp;
    }

    /// <summary>
    /// Adds the flat HP-from-attack stat only while the target is alive (HP above 0). The buff
    /// entry is removed and HP is clamped on every call, whether or not it healed.
    /// </summary>
    public void calc_hp_from_atk(obj_container p_caster)
    {
        if (_hp > 0)
        {
            int hp = (int)_stat_result._hp_from_atk;
            if (0 < hp)
            {
                _hp += hp;
                if (p_caster != null)
                {
                    p_caster.set_active_skill_cost(0);

                }
            }
        }

        _con_owner.remove_buff(ZENVOVIA.e_buff.GD_HP_FROM_ATK, e_buff_durable.NONE);
        check_hp_max();
    }

    /// <summary>
    /// Life steal of damage × stat × 0.001; for example, 500 damage at 100 heals 50. Zero damage or
    /// a zero stat returns before the buff is removed. A dead target gets no heal, but the buff is
    /// still removed.
    /// </summary>
    public void calc_hp_from_dam(int p_damage)
    {
        if (0 == p_damage || 0 == _stat_result._hp_from_dam)
        {
            return;
        }

        if (_hp > 0)
        {
            int hp = (int)(p_damage * _stat_result._hp_from_dam * 0.001f);
            _hp += hp;
            check_hp_max();

            request_ui_changed_hp_vampire(hp);
        }

        _con_owner.remove_buff(ZENVOVIA.e_buff.GD_HP_FROM_DAM, e_buff_durable.NONE);
    }

    /// <summary>
    /// Applies fightback damage through calc_damage, so a negative amount raises HP without the max
    /// clamp. Any non-zero amount requests a floating number coloured by the formula manager.
    /// </summary>
    public void calc_hp_from_fightback_dam(int p_damage)
    {
        calc_damage(p_damage);

        string dam_symbol = "-";
        ui_damage dmg_ui = null;

        if (0 != p_damage)
        {
            string dam_color = mgr_formula.singleton.get_color_dmg(_con_owner, e_damage.NORMAL, e_damage_desc.UP_HP);

            // dam_symbol is set here but not used in the format below, which inserts an empty
            // string at that position.
            if (0 > p_damage)
            {
                dam_symbol = "+";
            }

            dmg_ui = mgr_gui.singleton.request_damage(null);
            if (null != dmg_ui)
            {
                // The result is the colour string, then the amount, then "[-]".
                dam_color = string.Format("{0}{2}{1}[-]", dam_color, p_damage, string.Empty);
                dmg_ui.request_update(dam_color, _con_owner.get_beaten_start(), _con_owner.get_beaten_end());
            }
        }
    }

    /// <summary>
    /// The float accessors from here on return _stat_result values, which are only current after
    /// build_stat_result.
    /// </summary>
    public float get_atk()
    {
        return _stat_result._atk;
    }

    public float get_atk_speed()
    {
        return _stat_result._atk_speed;
    }

    public float get_atk_speed_rate()
    {
        return _stat_result._atk_speed_rate;
    }

    public float get_cool_time_group()
    {
        return _stat_result._cool_time_group;
    }

    public float get_critical_rate()
    {
        return _stat_result._critical_rate;
    }

    public float get_critical_damage()
    {
        return _stat_result._critical_damage;
    }

    public float get_hit_rate()
    {
        return _stat_result._hit_rate;
    }

    public float get_phy_def()
    {
        return _stat_result._phy_def;
    }

    public float get_mag_def()
    {
        return _stat_result._mag_def;
    }

    public float get_dodge_rate()
    {
        return _stat_result._dodge_rate;
    }

    /// <summary>
    /// Floors negative input at 0 but does not cap at max HP.
    /// </summary>
    public void set_hp(int p_hp)
    {
        if (0 > p_hp)
        {
            p_hp = 0;
        }

        _hp = p_hp;
    }

    /// <summary>
    /// Subtracts damage and floors HP at 0, returning what remains. A negative damage value raises
    /// HP with no max clamp.
    /// </summary>
    public int calc_damage(int p_damage)
    {
        _hp -= p_damage;
        if (_hp < 0)
        {
            _hp = 0;
        }

        return _hp;
    }

    /// <summary>
    /// Returns HP as a 0-to-1 fraction when HP is within max; 250 of 1000 gives 0.25. A max of zero
    /// or less returns 0 instead of dividing by it.
    /// </summary>
    public float calc_hp_ratio()
    {
        if (0 >= _stat_result._hp_max)
        {
            return 0f;
        }

        float hp_ratio = (((float)_hp) / _stat_result._hp_max);
        return hp_ratio;
    }

    /// <summary>
    /// Same guard as calc_hp_ratio, scaled to 0–100; 250 of 1000 gives 25.
    /// </summary>
    public float calc_hp_percent()
    {
        if (0 >= _stat_result._hp_max)
        {
            return 0f;
        }

        float hp_percent = (((float)_hp) / _stat_result._hp_max);
        return hp_percent * 100f;
    }

    public float get_hp_max()
    {
        return _stat_result._hp_max;
    }

    /// <summary>
    /// Same difference as get_hp_max_additional_string, but negative values are returned rather
    /// than hidden.
    /// </summary>
    public int get_additional_hp()
    {
        int hp_addtional = (int)(_stat_result._hp_max - _stat_base._hp_max);
        return hp_addtional;
    }

    public void build_stat_result_end()
    {
        
    }

    #region request_ui_changed

    /// <summary>
    /// Shows a positive HP gain as a floating number. The colour prefix comes from the
    /// coding-string table, and the last argument is a random 0.5 to 0.9, since Unity's integer
    /// Random.Range excludes its upper bound. Zero or negative values show nothing.
    /// </summary>
    public void request_ui_changed_hp_aftershock_value(int _z_add)
    {
        ui_damage ui = null;

        if (_z_add > 0)
        {
            string str = table_coding_string.singleton.get_coding_string(e_coding_string.RED_COLOR);
            string symbol = "+";

            ui = mgr_gui.singleton.request_damage(null);
            if (null != ui)
            {
                str = string.Format("{0}{2}{1}[-]", str, _z_add, string.Empty);
                float f_time = UnityEngine.Random.Range(5, 10) * 0.1f;
                ui.request_update(str, _con_owner.get_beaten_start(), f_time);
            }
        }
    }

    /// <summary>
    /// For a positive gain, this first updates the owner's HP display with the current ratio and
    /// then requests a floating number. The prefix comes from the string table, and the last
    /// argument is a random 0.5 to 0.9. Zero or negative gains skip both.
    /// </summary>
    public void request_ui_changed_hp_recover_value(int _z_add)
    {
        ui_damage ui = null;
        if (_z_add > 0)
        {
            if (null != _con_owner)
            {
                float f = calc_hp_ratio();
                _con_owner.request_ui_info_hp(f);
            }

            string str = table_string.singleton.get_string_by_key(60000066);
            string symbol = "+";
            ui = mgr_gui.singleton.request_damage(null);
            if (null != ui)
            {
                str = string.Format("{0}{2}{1}[-]", str, _z_add, string.Empty);
                float f_time = UnityEngine.Random.Range(5, 10) * 0.1f;
                ui.request_update(str, _con_owner.get_beaten_start(), f_time);
            }
        }
    }

    /// <summary>
    /// Same display steps as request_ui_changed_hp_recover_value, used for the life-steal heal in
    /// calc_hp_from_dam.
    /// </summary>
    public void request_ui_changed_hp_vampire(int _z_add)
    {
        ui_damage ui = null;
        if (_z_add > 0)
        {
            if (null != _con_owner)
            {
                float f = calc_hp_ratio();
                _con_owner.request_ui_info_hp(f);
            }

            string str = table_string.singleton.get_string_by_key(60000066);
            string symbol = "+";

            ui = mgr_gui.singleton.request_damage(null);
            if (null != ui)
            {
                str = string.Format("{0}{2}{1}[-]", str, _z_add, string.Empty);
                float f_time = UnityEngine.Random.Range(5, 10) * 0.1f;
                ui.request_update(str, _con_owner.get_beaten_start(), f_time);
            }
        }
    }

    /// <summary>
    /// Fills HP to the current final max, truncated to an int. It needs a prior build_stat_result
    /// to be meaningful.
    /// </summary>
    public void reset_hp()
    {
        _hp = (int)_stat_result._hp_max;
    }

    /// <summary>
    /// Sets the forced max at once and keeps it for later rebuilds through _b_force_max_hp. HP is
    /// set directly without a clamp, so a p_hp above p_max stays until the next check_hp_max.
    /// </summary>
    public void force_max_hp(int p_max, int p_hp)
    {
        _b_force_max_hp = true;
        _force_max_hp = p_max;
        _stat_result._hp_max = _force_max_hp;
        _hp = p_hp;
    }

    #endregion
}
