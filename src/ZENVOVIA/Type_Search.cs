/*
 * Turns text tokens taken from data, such as "FIRE" or "PARTY_SOLO", into the game's enum values,
 * and turns a few enum values back into display text. Each parser is a static chain of exact
 * string comparisons that returns at the first match and falls back to a fixed default when
 * nothing matches. The default differs from method to method. The methods share no state and can
 * be called in any order. Only the two convert methods reach outside the class: they read text
 * through table_coding_string.singleton, so their output depends on that table's contents at the
 * time of the call.
 */
using UnityEngine;


namespace ZENVOVIA
{
    /// <summary>
    /// Holds no fields, and every shown method is static, so creating an instance is never needed
    /// to call them. The comparisons use C#'s string ==, which is ordinal and case-sensitive:
    /// "fire" or " FIRE" matches nothing and gets the method's fallback. A null argument never
    /// throws here; it compares unequal to every literal and also gets the fallback.
    /// </summary>
    internal class type_search
    {
        //! ------------------------------------------------------
        //! 생성자.
        //! ------------------------------------------------------
        public type_search() { }

        /// <summary>
        /// Three tokens map to their own values. Any other input, including an empty string,
        /// lowercase "on" or null, comes back as OFF.
        /// </summary>
        public static e_switch get_switch(string p_val)
        {
            if (p_val == "ON")
                return e_switch.ON;
            if (p_val == "OFF")
                return e_switch.OFF;
            if (p_val == "BOTH")
                return e_switch.BOTH;

            // This fallback equals the "OFF" match, so a caller can't tell a real "OFF" from a
            // typo by the result.
            return e_switch.OFF;
        }


        /// <summary>
        /// Unlike most parsers here, this one assigns the result to a local and returns once at the
        /// end. The effect is the same: the first matching token wins, and anything unmatched, such
        /// as "WARRIOR", yields NONE.
        /// </summary>
        public static e_class get_class(string p_val)
        {
            // This initial NONE is always overwritten, because the final else branch also assigns
            // NONE. Removing either assignment alone therefore changes nothing.
            e_class t_val = e_class.NONE;

            if(p_val=="DEFAULT")
                t_val = e_class.DEFAULT;
            else if (p_val == "COMBATANT")
                t_val = e_class.COMBATANT;
            else if (p_val == "GUNNER")
                t_val = e_class.GUNNER;
            else if (p_val == "MAGE")
                t_val = e_class.MAGE;
            else if (p_val == "CLERIC")
                t_val = e_class.CLERIC;
            else
                t_val= e_class.NONE;

            return t_val;
        }

        /// <summary>
        /// Only "TANKER", "DEALER" and "HEALER" are recognised. Every other string, null included,
        /// returns NONE.
        /// </summary>
        public static e_battle_type get_avatar_battle_type(string p_val)
        {
            if (p_val == "TANKER")
                return e_battle_type.TANKER;
            if (p_val == "DEALER")
                return e_battle_type.DEALER;
            if (p_val == "HEALER")
                return e_battle_type.HEALER;

            // NONE has no token of its own here, so it stands for both a missing role and an
            // unreadable one.
            return e_battle_type.NONE;
        }

        /// <summary>
        /// Uses the same single-exit pattern as get_class. "EVOLUTION" and "GROW" have their own
        /// values, and anything else, including an explicit "NONE", becomes NONE through the else
        /// branch.
        /// </summary>
        public static e_avatar_special_type get_avatar_special_type(string p_val)
        {
            e_avatar_special_type t_val = e_avatar_special_type.NONE;

            if (p_val == "EVOLUTION")
                t_val = e_avatar_special_type.EVOLUTION;
            else if (p_val == "GROW")
                t_val = e_avatar_special_type.GROW;
            else
                t_val = e_avatar_special_type.NONE;

            return t_val;
        }

        /// <summary>
        /// Recognises "DEFAULT", "PHYSIC" and "MAGIC". The spelling "PHYSICAL" would not match.
        /// </summary>
        public static e_atk get_atk(string p_val)
        {
            if (p_val == "DEFAULT")
                return e_atk.DEFAULT;
            if (p_val == "PHYSIC")
                return e_atk.PHYSIC;
            if (p_val == "MAGIC")
                return e_atk.MAGIC;

            // ALL has no token of its own. It is reached only when nothing above matched, so an
            // empty cell yields ALL rather than DEFAULT.
            return e_atk.ALL;
        }

        /// <summary>
        /// Five concrete elements plus "DEFAULT" and "ALL" are recognised, seven tokens in all.
        /// This is the counterpart of convert_element_to_string, which goes the other way only for
        /// the five concrete elements.
        /// </summary>
        public static e_elem get_element(string p_val)
        {
            if (p_val == "DEFAULT")
                return e_elem.DEFAULT;
            if (p_val == "ALL")
                return e_elem.ALL;
            if (p_val == "FIRE")
                return e_elem.FIRE;
            if (p_val == "WATER")
                return e_elem.WATER;
            if (p_val == "WOOD")
                return e_elem.WOOD;
            if (p_val == "LIGHT")
                return e_elem.LIGHT;
            if (p_val == "DARK")
                return e_elem.DARK;

            // Unknown input gives the same result as the literal "ALL". For example,
            // get_element("fire") returns ALL, because the comparison is case-sensitive.
            return e_elem.ALL;
        }

        /// <summary>
        /// Six tokens are checked in order. Because each is a distinct full string, the order has
        /// no effect on the outcome.
        /// </summary>
        public static e_skill_equip get_equip(string p_val)
        {
            if (p_val == "PASSIVE")
                return e_skill_equip.PASSIVE;
            if (p_val == "LEADER")
                return e_skill_equip.LEADER;
            if (p_val == "SUBELEMENT")
                return e_skill_equip.SUBELEMENT;
            if (p_val == "SET")
                return e_skill_equip.SET;
            if (p_val == "ACTIVE")
                return e_skill_equip.ACTIVE;
            if (p_val == "BASE")
                return e_skill_equip.BASE;

            // "BASE" and every unrecognised value both end as BASE, so BASE doubles as the
            // fallback.
            return e_skill_equip.BASE;
        }

        /// <summary>
        /// Maps the data's arrow names to e_arrow_weapon. There is no "NORMAL" branch: NORMAL is
        /// produced only by the final return, so the literal "NORMAL" and any unknown string both
        /// give NORMAL.
        /// </summary>
        public static e_arrow_weapon get_arrow_weapon(string p_val)
        {
            if (p_val == "BOMB")
                return e_arrow_weapon.BOMB;
            if (p_val == "FIRE")
                return e_arrow_weapon.FIRE;
            if (p_val == "MISSILE")
                return e_arrow_weapon.MISSILE;
            if (p_val == "MULTI")
                return e_arrow_weapon.MULTI;
            // The token "STRONG" yields IRON, so the data text and the enum name differ here. A
            // search for "IRON" in data will not find these rows.
            if (p_val == "STRONG")
                return e_arrow_weapon.IRON;
            if (p_val == "SLOW_SHOT")
                return e_arrow_weapon.SLOW_SHOT;
            if (p_val == "MULTI_FIRE")
                return e_arrow_weapon.MULTI_FIRE;
            if (p_val == "MULTI_MISSILE")
                return e_arrow_weapon.MULTI_MISSILE;
            // Likewise, "MULTI_STRONG" yields MULTI_IRON. The exact-match rule keeps
            // "MULTI_STRONG" from being taken as "STRONG" or "MULTI".
            if (p_val == "MULTI_STRONG")
                return e_arrow_weapon.MULTI_IRON;
            if (p_val == "ICESHOT")
                return e_arrow_weapon.ICESHOT;
            if (p_val == "MULTI_ICESHOT")
                return e_arrow_weapon.MULTI_ICESHOT;
            if (p_val == "WINDSHOT")
                return e_arrow_weapon.WINDSHOT;

            // Twelve tokens are recognised above. "WINDSHOT" has no MULTI_ variant in this list,
            // so "MULTI_WINDSHOT" falls through to NORMAL.
            return e_arrow_weapon.NORMAL;
        }


        /// <summary>
        /// "NONE" and any unrecognised string both give NONE. Only the two NOLOOP_ tokens produce
        /// other values.
        /// </summary>
        public static e_cast_type get_cast_type(string p_val)
        {
            if (p_val == "NONE")
                return e_cast_type.NONE;
            if (p_val == "NOLOOP_CAST")
                return e_cast_type.NOLOOP_CAST;
            if (p_val == "NOLOOP_MOVE_DISTANCE")
                return e_cast_type.NOLOOP_MOVE_DISTANCE;

            return e_cast_type.NONE;
        }


        /// <summary>
        /// Five tokens map to distinct enemy kinds. "NONE", an unknown token and null all return
        /// NONE.
        /// </summary>
        public static e_enemy_type get_enemy_type(string p_val)
        {
            if (p_val == "NONE")
                return e_enemy_type.NONE;
            if (p_val == "NORMAL")
                return e_enemy_type.NORMAL;
            if (p_val == "REPEAT_ACT_BOSS")
                return e_enemy_type.REPEAT_ACT_BOSS;
            if (p_val == "HIDDEN_NORMAL_BOSS")
                return e_enemy_type.HIDDEN_NORMAL_BOSS;
            if (p_val == "HIDDEN_HARD_BOSS")
                return e_enemy_type.HIDDEN_HARD_BOSS;
            if (p_val == "REPEAT_STAGE_BOSS")
                return e_enemy_type.REPEAT_STAGE_BOSS;

            return e_enemy_type.NONE;
        }

        /// <summary>
        /// Recognises "DEFAULT" and thirteen named weapon kinds. Note that "DEFAULT" gives DEFAULT,
        /// while an unrecognised string gives NONE, so the two results are distinct.
        /// </summary>
        public static e_weapon get_weapon(string p_val)
        {
            if (p_val == "DEFAULT")
                return e_weapon.DEFAULT;
            if (p_val == "SWORD_SHIELD")
                return e_weapon.SWORD_SHIELD;
            if (p_val == "ONE_HAND_SWORD")
                return e_weapon.ONE_HAND_SWORD;
            if (p_val == "DUAL_HAND_SWORD")
                return e_weapon.DUAL_HAND_SWORD;
            if (p_val == "TWO_HAND_SWORD")
                return e_weapon.TWO_HAND_SWORD;
            if (p_val == "HAMMER")
                return e_weapon.HAMMER;
            if (p_val == "KNUCKLE")
                return e_weapon.KNUCKLE;
            if (p_val == "DUAL_GUN")
                return e_weapon.DUAL_GUN;
            if (p_val == "RIFLE")
                return e_weapon.RIFLE;
            if (p_val == "BOW")
                return e_weapon.BOW;
            if (p_val == "LAUNCHER")
                return e_weapon.LAUNCHER;
            if (p_val == "STAFF")
                return e_weapon.STAFF;
            if (p_val == "GLOVE")
                return e_weapon.GLOVE;
            if (p_val == "WAND")
                return e_weapon.WAND;

            // For example, a misspelled "DUALGUN" reaches this line and yields NONE, not DUAL_GUN.
            return e_weapon.NONE;
        }

        /// <summary>
        /// Three rarity tokens. Anything else, including "LEGEND", which get_consume_item_grade
        /// does accept, falls back to BASIC.
        /// </summary>
        public static e_weapon_rare get_rare(string p_val)
        {
            if (p_val == "BASIC")
                return e_weapon_rare.BASIC;
            if (p_val == "RARE")
                return e_weapon_rare.RARE;
            if (p_val == "EPIC")
                return e_weapon_rare.EPIC;

            return e_weapon_rare.BASIC;
        }

        /// <summary>
        /// Only "ALIVE" and "DEATH" are recognised. Everything else is NONE.
        /// </summary>
        public static e_status get_status(string p_val)
        {
            if (p_val == "ALIVE")
                return e_status.ALIVE;
            if (p_val == "DEATH")
                return e_status.DEATH;

            return e_status.NONE;
        }

        /// <summary>
        /// "WEAPON" and "SOCKET" map directly. Unknown values become NONE.
        /// </summary>
        public static e_item_equip get_item_equip(string p_val)
        {
            if (p_val == "WEAPON")
                return e_item_equip.WEAPON;
            if (p_val == "SOCKET")
                return e_item_equip.SOCKET;

            return e_item_equip.NONE;
        }

        /// <summary>
        /// Five currency tokens map to their own values. Unknown or empty input gives NONE.
        /// </summary>
        public static e_cost_type get_cost_type(string p_val)
        {
            if (p_val == "CASH")
                return e_cost_type.CASH;
            if (p_val == "COIN")
                return e_cost_type.COIN;
            if (p_val == "HONOR")
                return e_cost_type.HONOR;
            if (p_val == "STAMINA")
                return e_cost_type.STAMINA;
            if (p_val == "ENERGY")
                return e_cost_type.ENERGY;

            return e_cost_type.NONE;
        }

        /// <summary>
        /// Recognises "ACCOUNT" and "DAY". Any other text returns NONE.
        /// </summary>
        public static e_first_purchase_type get_first_purchase_type(string p_val)
        {
            if (p_val == "ACCOUNT")
                return e_first_purchase_type.ACCOUNT;
            if (p_val == "DAY")
                return e_first_purchase_type.DAY;

            return e_first_purchase_type.NONE;
        }

        /// <summary>
        /// Six drop kinds are recognised.
        /// </summary>
        public static e_package_drop get_package_drop(string p_val)
        {
            if (p_val == "AVATAR")
                return e_package_drop.AVATAR;
            if (p_val == "ITEM")
                return e_package_drop.ITEM;
            if (p_val == "GACHAPON")
                return e_package_drop.GACHAPON;
            if (p_val == "COIN")
                return e_package_drop.COIN;
            if (p_val == "PASS_TICKET")
                return e_package_drop.PASS_TICKET;
            if (p_val == "CONSUME")
                return e_package_drop.CONSUME;

            // The fallback is AVATAR, the same as the first match, so an unknown drop kind is
            // treated as an avatar drop rather than as an empty one.
            return e_package_drop.AVATAR;
        }

        /// <summary>
        /// Four target tokens. Unknown input returns NONE, and there is no literal "NONE" branch.
        /// </summary>
        public static e_interface_target get_interface_target(string p_val)
        {
            if (p_val == "SELF")
                return e_interface_target.SELF;
            if (p_val == "TARGET_ANY")
                return e_interface_target.TARGET_ANY;
            if (p_val == "TARGET_ENEMY")
                return e_interface_target.TARGET_ENEMY;
            if (p_val == "TARGET_PARTY")
                return e_interface_target.TARGET_PARTY;

            return e_interface_target.NONE;
        }

        /// <summary>
        /// Thirty-nine exact tokens cover the player, the actor, party groups and enemy groups.
        /// Matching is exact, so "PARTY_CLASS_A" returns PARTY_CLASS_A and never
        /// PARTY_CLASS_A_SOLO, even though one is a prefix of the other. Likewise, "ENEMY_TARGET"
        /// and "ENEMY_TARGET_NEAR" stay distinct.
        /// </summary>
        public static e_target get_target(string p_val)
        {
            if (p_val == "NONE")
                return e_target.NONE;
            if (p_val == "PLAYER")
                return e_target.PLAYER;
            if (p_val == "ACTOR")
                return e_target.ACTOR;
            if (p_val == "ACTOR_NEAR_PARTY")
                return e_target.ACTOR_NEAR_PARTY;
            if (p_val == "ACTOR_NEAR_ENEMY")
                return e_target.ACTOR_NEAR_ENEMY;
            if (p_val == "PARTY")
                return e_target.PARTY;
            if (p_val == "PARTY_TARGET")
                return e_target.PARTY_TARGET;
            if (p_val == "PARTY_SOLO")
                return e_target.PARTY_SOLO;
            if (p_val == "PARTY_CLASS_A")
                return e_target.PARTY_CLASS_A;
            if (p_val == "PARTY_CLASS_B")
                return e_target.PARTY_CLASS_B;
            if (p_val == "PARTY_CLASS_C")
                return e_target.PARTY_CLASS_C;
            if (p_val == "PARTY_CLASS_D")
                return e_target.PARTY_CLASS_D;
            if (p_val == "PARTY_CLASS_A_SOLO")
                return e_target.PARTY_CLASS_A_SOLO;
            if (p_val == "PARTY_CLASS_B_SOLO")
                return e_target.PARTY_CLASS_B_SOLO;
            if (p_val == "PARTY_CLASS_C_SOLO")
                return e_target.PARTY_CLASS_C_SOLO;
            if (p_val == "PARTY_CLASS_D_SOLO")
                return e_target.PARTY_CLASS_D_SOLO;
            if (p_val == "PARTY_ELEMENT_SAME")
                return e_target.PARTY_ELEMENT_SAME;
            if (p_val == "PARTY_ELEMENT_OTHER")
                return e_target.PARTY_ELEMENT_OTHER;
            if (p_val == "PARTY_ELEMENT_FIRE")
                return e_target.PARTY_ELEMENT_FIRE;
            if (p_val == "PARTY_ELEMENT_WATER")
                return e_target.PARTY_ELEMENT_WATER;
            if (p_val == "PARTY_ELEMENT_WOOD")
                return e_target.PARTY_ELEMENT_WOOD;
            if (p_val == "PARTY_ELEMENT_LIGHT")
                return e_target.PARTY_ELEMENT_LIGHT;
            if (p_val == "PARTY_ELEMENT_DARK")
                return e_target.PARTY_ELEMENT_DARK;
            if (p_val == "ENEMY")
                return e_target.ENEMY;
            if (p_val == "ENEMY_TARGET")
                return e_target.ENEMY_TARGET;
            if (p_val == "ENEMY_TARGET_NEAR")
                return e_target.ENEMY_TARGET_NEAR;
            if (p_val == "ENEMY_BOSS")
                return e_target.ENEMY_BOSS;
            if (p_val == "ENEMY_SOLO")
                return e_target.ENEMY_SOLO;
            if (p_val == "ENEMY_CLASS_A")
                return e_target.ENEMY_CLASS_A;
            if (p_val == "ENEMY_CLASS_B")
                return e_target.ENEMY_CLASS_B;
            if (p_val == "ENEMY_CLASS_C")
                return e_target.ENEMY_CLASS_C;
            if (p_val == "ENEMY_CLASS_D")
                return e_target.ENEMY_CLASS_D;
            if (p_val == "ENEMY_ELEMENT_SAME")
                return e_target.ENEMY_ELEMENT_SAME;
            if (p_val == "ENEMY_ELEMENT_OTHER")
                return e_target.ENEMY_ELEMENT_OTHER;
            if (p_val == "ENEMY_ELEMENT_FIRE")
                return e_target.ENEMY_ELEMENT_FIRE;
            if (p_val == "ENEMY_ELEMENT_WATER")
                return e_target.ENEMY_ELEMENT_WATER;
            if (p_val == "ENEMY_ELEMENT_WOOD")
                return e_target.ENEMY_ELEMENT_WOOD;
            if (p_val == "ENEMY_ELEMENT_LIGHT")
                return e_target.ENEMY_ELEMENT_LIGHT;
            if (p_val == "ENEMY_ELEMENT_DARK")
                return e_target.ENEMY_ELEMENT_DARK;

            // Reached for anything not listed above. The result equals the explicit "NONE" match
            // checked first.
            return e_target.NONE;
        }

        /// <summary>
        /// Eight trigger tokens map one to one. Unknown values give NONE.
        /// </summary>
        public static e_buff_push get_buff_push(string p_val)
        {
            if (p_val == "ACT_BEGIN")
                return e_buff_push.ACT_BEGIN;
            if (p_val == "ACT_END")
                return e_buff_push.ACT_END;
            if (p_val == "STAGE_BEGIN")
                return e_buff_push.STAGE_BEGIN;
            if (p_val == "STAGE_END")
                return e_buff_push.STAGE_END;
            if (p_val == "PASSIVE")
                return e_buff_push.PASSIVE;
            if (p_val == "SKILL_USE")
                return e_buff_push.SKILL_USE;
            if (p_val == "COLLISION")
                return e_buff_push.COLLISION;
            if (p_val == "MANUAL")
                return e_buff_push.MANUAL;

            return e_buff_push.NONE;
        }

        /// <summary>
        /// Only the literal "BUFF" is checked.
        /// </summary>
        public static e_buff_type get_buff_type(string p_val)
        {
            if (p_val == "BUFF")
                return e_buff_type.BUFF;

            // Every other input becomes DEBUFF: the literal "DEBUFF", but also an empty string, a
            // typo or null. A blank data cell therefore turns into a debuff.
            return e_buff_type.DEBUFF;
        }

        /// <summary>
        /// Only "POINT" is checked. Every other value, whether it is "PERCENT", empty or unknown,
        /// yields PERCENT.
        /// </summary>
        public static e_buff_sign get_buff_sign(string p_val)
        {
            if (p_val == "POINT")
                return e_buff_sign.POINT;

            return e_buff_sign.PERCENT;
        }

        /// <summary>
        /// Four duration modes are recognised. Anything else is NONE.
        /// </summary>
        public static e_buff_durable get_buff_durable(string p_val)
        {
            if (p_val == "DURABLE")
                return e_buff_durable.DURABLE;
            if (p_val == "AFTERSHOCK")
                return e_buff_durable.AFTERSHOCK;
            if (p_val == "UNLIMITED")
                return e_buff_durable.UNLIMITED;
            if (p_val == "KEEP")
                return e_buff_durable.KEEP;

            return e_buff_durable.NONE;
        }


        /// <summary>
        /// "ARC" and "CIRCLE" are the only shapes recognised. Any other string gives NONE.
        /// </summary>
        public static e_area get_area(string p_val)
        {
            if (p_val == "ARC")
                return e_area.ARC;
            if (p_val == "CIRCLE")
                return e_area.CIRCLE;

            return e_area.NONE;
        }


        /// <summary>
        /// Parses effect keys in four prefix groups, separated by blank lines below: GD_ stat
        /// effects, one CM_ key, PT_ status conditions and AF_ special effects. Each token must
        /// match exactly, and unknown keys fall back to the first GD_ value rather than to a
        /// neutral one.
        /// </summary>
        public static e_buff get_buff(string p_val)
        {
            if (p_val == "GD_ADD_PHY_DAMAGE")
                return e_buff.GD_ADD_PHY_DAMAGE;
            if (p_val == "GD_ADD_MAG_DAMAGE")
                return e_buff.GD_ADD_MAG_DAMAGE;
            if (p_val == "GD_ATK")
                return e_buff.GD_ATK;
            if (p_val == "GD_ATK_SPEED")
                return e_buff.GD_ATK_SPEED;
            if (p_val == "GD_COOL_TIME_GROUP")
                return e_buff.GD_COOL_TIME_GROUP;
            // The data token "GD_CRI_RATE" is shorter than the enum member it yields,
            // GD_CRITICAL_RATE. The longer string "GD_CRITICAL_RATE" is not checked and would fall
            // through to the fallback.
            if (p_val == "GD_CRI_RATE")
                return e_buff.GD_CRITICAL_RATE;
            if (p_val == "GD_CRITICAL_DAMAGE")
                return e_buff.GD_CRITICAL_DAMAGE;
            if (p_val == "GD_DAMAGE_RATE")
                return e_buff.GD_DAMAGE_RATE;
            if (p_val == "GD_PHY_DEF")
                return e_buff.GD_PHY_DEF;
            if (p_val == "GD_MAG_DEF")
                return e_buff.GD_MAG_DEF;
            if (p_val == "GD_DODGE_RATE")
                return e_buff.GD_DODGE_RATE;
            if (p_val == "GD_FIGHTBACK")
                return e_buff.GD_FIGHTBACK;
            if (p_val == "GD_HIT_RATE")
                return e_buff.GD_HIT_RATE;
            if (p_val == "GD_HP")
                return e_buff.GD_HP;
            if (p_val == "GD_HP_FROM_ATK")
                return e_buff.GD_HP_FROM_ATK;
            if (p_val == "GD_HP_FROM_DAM")
                return e_buff.GD_HP_FROM_DAM;
            if (p_val == "GD_HP_MAX")
                return e_buff.GD_HP_MAX;
            if (p_val == "GD_MOVE_SPEED")
                return e_buff.GD_MOVE_SPEED;
            if (p_val == "GD_MULTI_ELEMENT")
                return e_buff.GD_MULTI_ELEMENT;
            if (p_val == "GD_RECOVERY_HP")
                return e_buff.GD_RECOVERY_HP;
            if (p_val == "GD_LUCKY_COIN")
                return e_buff.GD_LUCKY_COIN;
            if (p_val == "GD_LUCKY_AVATAR")
                return e_buff.GD_LUCKY_AVATAR;
            if (p_val == "GD_LUCKY_ITEM")
                return e_buff.GD_LUCKY_ITEM;
            if (p_val == "GD_LUCKY_EXP")
                return e_buff.GD_LUCKY_EXP;
            if (p_val == "GD_LUCKY_EXP_RANK")
                return e_buff.GD_LUCKY_EXP_RANK;
            if (p_val == "GD_COST")
                return e_buff.GD_COST;
            if (p_val == "GD_REDUCE_DAMAGE_RATE")
                return e_buff.GD_REDUCE_DAMAGE_RATE;
            // The token and the member keep the spelling CONDTION exactly as written, so data must
            // use that same spelling to match.
            if(p_val=="CM_BUFF_CONDTION_VALUE")
                return e_buff.CM_BUFF_CONDTION_VALUE;

            // The nine PT_ keys that follow are the only ones convert_buff_key_to_string can turn
            // into display text.
            if (p_val == "PT_BLIND")
                return e_buff.PT_BLIND;
            if (p_val == "PT_ELECTRICSHOCK")
                return e_buff.PT_ELECTRICSHOCK;
            if (p_val == "PT_FREEZING")
                return e_buff.PT_FREEZING;
            if (p_val == "PT_KNOCKBACK")
                return e_buff.PT_KNOCKBACK;
            if (p_val == "PT_KNOCKDOWN")
                return e_buff.PT_KNOCKDOWN;
            if (p_val == "PT_PETRIFY")
                return e_buff.PT_PETRIFY;
            if (p_val == "PT_SILENCE")
                return e_buff.PT_SILENCE;
            if (p_val == "PT_STUN")
                return e_buff.PT_STUN;
            if (p_val == "PT_SLEEP")
                return e_buff.PT_SLEEP;

            // AF_CANCLE_ keys keep that spelling in both the token and the enum member.
            if (p_val == "AF_ATTACK")
                return e_buff.AF_ATTACK;
            if (p_val == "AF_BE_ATTACKED")
                return e_buff.AF_BE_ATTACKED;
            if (p_val == "AF_AGGRO_FULL")
                return e_buff.AF_AGGRO_FULL;
            if (p_val == "AF_CANCLE_BUFF_ALL")
                return e_buff.AF_CANCLE_BUFF_ALL;
            if (p_val == "AF_CANCLE_DEBUFF_ALL")
                return e_buff.AF_CANCLE_DEBUFF_ALL;
            if (p_val == "AF_HP_ATTACKER")
                return e_buff.AF_HP_ATTACKER;
            if (p_val == "AF_HP_BE_ATTACKED")
                return e_buff.AF_HP_BE_ATTACKED;
            if (p_val == "AF_HP_LIMITED")
                return e_buff.AF_HP_LIMITED;
            if (p_val == "AF_IGNORE_DEF")
                return e_buff.AF_IGNORE_DEF;
            if (p_val == "AF_IGNORE_SKILL_DAMAGE")
                return e_buff.AF_IGNORE_SKILL_DAMAGE;
            if (p_val == "AF_IMMUNITY")
                return e_buff.AF_IMMUNITY;
            if (p_val == "AF_INVINCIBLE")
                return e_buff.AF_INVINCIBLE;
            if (p_val == "AF_RESURGENT")
                return e_buff.AF_RESURGENT;
            if (p_val == "AF_RESURGENT_RESERVED")
                return e_buff.AF_RESURGENT_RESERVED;
            if (p_val == "AF_SUB_ELEMENT")
                return e_buff.AF_SUB_ELEMENT;
            if (p_val == "AF_SUMMON_NPC")
                return e_buff.AF_SUMMON_NPC;
            if (p_val == "AF_SUMMON_QUEST")
                return e_buff.AF_SUMMON_QUEST;
            if (p_val == "AF_IMMOLATION_ENEMY")
                return e_buff.AF_IMMOLATION_ENEMY;
            if (p_val == "AF_IMMOLATION_PARTY")
                return e_buff.AF_IMMOLATION_PARTY;
            if (p_val == "AF_ADD_BUFF_CONDITION")
                return e_buff.AF_ADD_BUFF_CONDITION;

            // An unrecognised key, for example "GD_UNKNOWN", returns GD_ADD_PHY_DAMAGE, which is
            // the same result as a real "GD_ADD_PHY_DAMAGE" row.
            return e_buff.GD_ADD_PHY_DAMAGE;
        }


        /// <summary>
        /// "TRUE" gives TRUE. Both "FALSE" and anything else give FALSE, so lowercase "true" reads
        /// as FALSE.
        /// </summary>
        public static e_boolen get_boolean(string p_val)
        {
            if (p_val == "TRUE")
                return e_boolen.TRUE;
            if (p_val == "FALSE")
                return e_boolen.FALSE;

            return e_boolen.FALSE;
        }


        /// <summary>
        /// Seven play modes are recognised. An unknown mode, like the literal "NORMAL", yields
        /// NORMAL.
        /// </summary>
        public static e_gameplay_type get_gameplay_type(string p_val)
        {
            if (p_val == "NORMAL")
                return e_gameplay_type.NORMAL;
            if (p_val == "TIME_SURVIVAL")
                return e_gameplay_type.TIME_SURVIVAL;
            if (p_val == "TIME_KILL")
                return e_gameplay_type.TIME_KILL;
            if (p_val == "ALL_KILL")
                return e_gameplay_type.ALL_KILL;
            if (p_val == "ONESHOT")
                return e_gameplay_type.ONESHOT;
            if (p_val == "BOSS")
                return e_gameplay_type.BOSS;
            if (p_val == "BONUS")
                return e_gameplay_type.BONUS;

            return e_gameplay_type.NORMAL;
        }


        /// <summary>
        /// These two tokens are mixed case, unlike the uppercase tokens used elsewhere in this
        /// class, so "BOTTOMTOUP" does not match.
        /// </summary>
        public static e_mob_appear_type get_appear_type(string p_val)
        {
            // Only this branch leads to a result other than the LeftToRight fallback.
            if (p_val == "BottomToUp")
                return e_mob_appear_type.BottomToUp;
            if (p_val == "LeftToRight")
                return e_mob_appear_type.LeftToRight;

            return e_mob_appear_type.LeftToRight;

        }


        /// <summary>
        /// Nineteen quest kinds are recognised.
        /// </summary>
        public static e_quest_type get_quest(string p_val)
        {
            if (p_val == "EVENT_SCENE")
                return e_quest_type.EVENT_SCENE;
            if (p_val == "TUTORIAL")
                return e_quest_type.TUTORIAL;
            if (p_val == "REPEAT_QUEST")
                return e_quest_type.REPEAT_QUEST;
            if (p_val == "SCENARIO_QUEST")
                return e_quest_type.SCENARIO_QUEST;
            if (p_val == "USER_QUEST")
                return e_quest_type.USER_QUEST;
            if (p_val == "HIDDEN_QUEST")
                return e_quest_type.HIDDEN_QUEST;
            if (p_val == "DAILY_MISSION")
                return e_quest_type.DAILY_MISSION;
            if (p_val == "WEEKLY_MISSION")
                return e_quest_type.WEEKLY_MISSION;
            if (p_val == "SUCCESSIVE_MISSION")
                return e_quest_type.SUCCESSIVE_MISSION;
            if (p_val == "EVENT_MISSION")
                return e_quest_type.EVENT_MISSION;
            if (p_val == "USER_PVP")
                return e_quest_type.USER_PVP;
            if (p_val == "EPISODE_QUEST")
                return e_quest_type.EPISODE_QUEST;
            if (p_val == "WEEKLY_QUEST")
                return e_quest_type.WEEKLY_QUEST;
            if (p_val == "TRIAL_QUEST")
                return e_quest_type.TRIAL_QUEST;
            if (p_val == "EVENT_QUEST")
                return e_quest_type.EVENT_QUEST;
            if (p_val == "INVASION_QUEST")
                return e_quest_type.INVASION_QUEST;
            if (p_val == "CRUSADER_QUEST")
                return e_quest_type.CRUSADER_QUEST;
            if (p_val == "OUTLAND_QUEST")
                return e_quest_type.OUTLAND_QUEST;
            if (p_val == "EXPLAIN_QUEST")
                return e_quest_type.EXPLAIN_QUEST;

            return e_quest_type.EVENT_SCENE;
        }

        /// <summary>
        /// Six tokens. The fallback ACTOR equals the first match, so unknown skill types behave as
        /// "ACTOR".
        /// </summary>
        public static e_skill_type get_skill_type(string p_val)
        {
            if (p_val == "ACTOR")
                return e_skill_type.ACTOR;
            if (p_val == "TARGET")
                return e_skill_type.TARGET;
            if (p_val == "PARTY")
                return e_skill_type.PARTY;
            if (p_val == "DEAD")
                return e_skill_type.DEAD;
            if (p_val == "ALLENEMY")
                return e_skill_type.ALLENEMY;
            if (p_val == "POINTER")
                return e_skill_type.POINTER;

            return e_skill_type.ACTOR;
        }

        /// <summary>
        /// Fifteen anchor tokens are recognised. Unmatched input falls back to AVA_BOT, the same
        /// value as the "AVA_BOT" match.
        /// </summary>
        public static e_skill_start get_skill_start(string p_val)
        {
            if (p_val == "WEAPON")
                return e_skill_start.WEAPON;
            if (p_val == "AVA_BOT")
                return e_skill_start.AVA_BOT;
            if (p_val == "AVA_TOP")
                return e_skill_start.AVA_TOP;
            if (p_val == "TARGET")
                return e_skill_start.TARGET;
            if (p_val == "AVA_MID")
                return e_skill_start.AVA_MID;
            if (p_val == "HAND_R")
                return e_skill_start.HAND_R;
            if (p_val == "HAND_L")
                return e_skill_start.HAND_L;
            if (p_val == "AVA_BONE")
                return e_skill_start.AVA_BONE;
            if (p_val == "MAP_HOME")
                return e_skill_start.MAP_HOME;
            if (p_val == "MAP_AWAY")
                return e_skill_start.MAP_AWAY;
            if (p_val == "MAP_CENTER")
                return e_skill_start.MAP_CENTER;
            if (p_val == "MAP_SKY")
                return e_skill_start.MAP_SKY;
            if (p_val == "AVA_FOOT")
                return e_skill_start.AVA_FOOT;
            if (p_val == "TRAIL_L")
                return e_skill_start.TRAIL_L;
            if (p_val == "TRAIL_R")
                return e_skill_start.TRAIL_R;
            return e_skill_start.AVA_BOT;


        }

        /// <summary>
        /// Four force kinds. Anything else, with no explicit "NONE" token, returns NONE.
        /// </summary>
        public static e_skill_force get_skill_force(string p_val)
        {
            if (p_val == "NORMAL")
                return e_skill_force.NORMAL;
            if (p_val == "EXPLOSION")
                return e_skill_force.EXPLOSION;
            if (p_val == "PIERCE")
                return e_skill_force.PIERCE;
            if (p_val == "CREATION")
                return e_skill_force.CREATION;
            return e_skill_force.NONE;


        }

        /// <summary>
        /// "OPEN" and "CLOSE" map directly. Other values give NONE.
        /// </summary>
        public static e_figure_view_type get_figure_view_type(string p_val)
        {
            if (p_val == "OPEN")
                return e_figure_view_type.OPEN;
            if (p_val == "CLOSE")
                return e_figure_view_type.CLOSE;

            return e_figure_view_type.NONE;
        }


        /// <summary>
        /// "GTE" and "EQUAL" are the only comparisons recognised. Anything else is NONE.
        /// </summary>
        public static e_guarantee_type get_guarantee_type(string p_val)
        {
            if (p_val == "GTE")
                return e_guarantee_type.GTE;
            if (p_val == "EQUAL")
                return e_guarantee_type.EQUAL;

            return e_guarantee_type.NONE;
        }


        /// <summary>
        /// "AVATAR" and "ITEM" are checked. Every other value, blank included, gives ALL.
        /// </summary>
        public static e_guarantee_drop_type get_guarantee_drop_type(string p_val)
        {
            if (p_val == "AVATAR")
                return e_guarantee_drop_type.AVATAR;
            if (p_val == "ITEM")
                return e_guarantee_drop_type.ITEM;
            
            return e_guarantee_drop_type.ALL;
        }


        /// <summary>
        /// This uses the same tokens as get_figure_view_type, but for a separate enum. Unknown
        /// values give NONE.
        /// </summary>
        public static e_collection_type get_collection_type(string p_val)
        {
            if (p_val == "OPEN")
                return e_collection_type.OPEN;
            if (p_val == "CLOSE")
                return e_collection_type.CLOSE;

            return e_collection_type.NONE;
        }

        /// <summary>
        /// Three set kinds. An unknown value returns NORMAL, the same as "NORMAL".
        /// </summary>
        public static e_sethero_type get_sethero_type(string p_val)
        {
            if (p_val == "NORMAL")
                return e_sethero_type.NORMAL;
            if (p_val == "COLLABO")
                return e_sethero_type.COLLABO;
            if (p_val == "TOP")
                return e_sethero_type.TOP;

            return e_sethero_type.NORMAL;
        }


        /// <summary>
        /// Checks only "B" through "E".
        /// </summary>
        public static e_portrait_type get_portrait_type(string p_val)
        {
            if (p_val == "B")
                return e_portrait_type.B;
            if (p_val == "C")
                return e_portrait_type.C;
            if (p_val == "D")
                return e_portrait_type.D;
            if (p_val == "E")
                return e_portrait_type.E;

            // A is produced only here, so the literal "A", an empty string and any unknown letter
            // all yield A.
            return e_portrait_type.A;
        }

        /// <summary>
        /// "TOWER" and "NEXUS" have their own results. "AVATAR" and any unknown text both yield
        /// AVATAR.
        /// </summary>
        public static e_object_type get_object_type(string p_val)
        {
            if (p_val == "AVATAR")
                return e_object_type.AVATAR;
            if (p_val == "TOWER")
                return e_object_type.TOWER;
            if (p_val == "NEXUS")
                return e_object_type.NEXUS;


            return e_object_type.AVATAR;
        }

        /// <summary>
        /// Six reward kinds. Unknown values give NONE.
        /// </summary>
        public static e_reward_value_type get_reward_value_type(string p_val)
        {
            if (p_val == "AVATAR")
                return e_reward_value_type.AVATAR;
            if (p_val == "ITEM")
                return e_reward_value_type.ITEM;
            if (p_val == "CONSUME")
                return e_reward_value_type.CONSUME;
            if (p_val == "GACHA_AVA")
                return e_reward_value_type.GACHA_AVA;
            if (p_val == "GACHA_ITEM")
                return e_reward_value_type.GACHA_ITEM;
            if (p_val == "GACHA_CONSUME")
                return e_reward_value_type.GACHA_CONSUME;

            return e_reward_value_type.NONE;
        }

        /// <summary>
        /// Fetches the localised name of one of the five concrete elements from the shared
        /// coding-string table.
        /// </summary>
        public static string convert_element_to_string(e_elem p_elem)
        {
            // Each branch asks the table for the e_coding_string member of the same name, so the
            // text returned is whatever that table holds when the call is made.
            if (p_elem == e_elem.FIRE)
                return table_coding_string.singleton.get_coding_string(e_coding_string.FIRE);
            if (p_elem == e_elem.WATER)
                return table_coding_string.singleton.get_coding_string(e_coding_string.WATER);
            if (p_elem == e_elem.WOOD)
                return table_coding_string.singleton.get_coding_string(e_coding_string.WOOD);
            if (p_elem == e_elem.LIGHT)
                return table_coding_string.singleton.get_coding_string(e_coding_string.LIGHT);
            if (p_elem == e_elem.DARK)
                return table_coding_string.singleton.get_coding_string(e_coding_string.DARK);

            // DEFAULT, ALL and any other element get an empty string rather than a table lookup. A
            // caller that shows this text shows nothing for them.
            return string.Empty;
        }

        /// <summary>
        /// Returns display text only for the nine PT_ status keys, each looked up under the
        /// e_coding_string member of the same name.
        /// </summary>
        public static string convert_buff_key_to_string(e_buff p_buff)
        {
            if (p_buff == e_buff.PT_BLIND)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_BLIND);
            if (p_buff == e_buff.PT_ELECTRICSHOCK)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_ELECTRICSHOCK);
            if (p_buff == e_buff.PT_FREEZING)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_FREEZING);
            if (p_buff == e_buff.PT_KNOCKBACK)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_KNOCKBACK);
            if (p_buff == e_buff.PT_KNOCKDOWN)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_KNOCKDOWN);
            if (p_buff == e_buff.PT_PETRIFY)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_PETRIFY);
            if (p_buff == e_buff.PT_SILENCE)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_SILENCE);
            if (p_buff == e_buff.PT_STUN)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_STUN);
            if (p_buff == e_buff.PT_SLEEP)
                return table_coding_string.singleton.get_coding_string(e_coding_string.PT_SLEEP);

            // Every GD_, CM_ and AF_ key lands here and yields an empty string. For example,
            // convert_buff_key_to_string(e_buff.GD_HP) returns "".
            return string.Empty;
        }

        /// <summary>
        /// Both paths return CONSUME, so the result is CONSUME for every input, null included.
        /// </summary>
        public static e_consume_item_type get_consume_item(string p_val)
        {
            if (p_val == "CONSUME")
                return e_consume_item_type.CONSUME;

            return e_consume_item_type.CONSUME;
        }
        /// <summary>
        /// Four grade tokens. Anything else falls back to NORMAL, so "BASIC", which get_rare
        /// accepts, reads as NORMAL here.
        /// </summary>
        public static e_consume_item_grade get_consume_item_grade(string p_val)
        {
            if (p_val == "NORMAL")
                return e_consume_item_grade.NORMAL;
            if (p_val == "RARE")
                return e_consume_item_grade.RARE;
            if (p_val == "EPIC")
                return e_consume_item_grade.EPIC;
            if (p_val == "LEGEND")
                return e_consume_item_grade.LEGEND;

            return e_consume_item_grade.NORMAL;
        }


    }
}
