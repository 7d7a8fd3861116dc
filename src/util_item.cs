/*
 * Rules and helpers for weapon items on an avatar. It decides whether an item appears in the
 * avatar's weapon list and with what slot state, and whether it can be equipped. It also sorts
 * items by grade in place, scales stats by enchant step, and finds the weapon skill tied to an
 * item's set group. Type matching compares the avatar's info_weapon_type with the item's
 * info_type. In the equip checks, exclusivity and grade are judged against the equipped weapon,
 * and a missing or default equipped weapon removes those limits.
 */
using System.Collections.Generic;

public class util_item{
    /// <summary>
    /// Visible only when the avatar has info and its weapon type equals the item's type.
    /// </summary>
    public static bool is_visible_in_avatar_inven(char_item p_item, obj_container p_target_avatar) {
        info_avatar p_info_avatar = p_target_avatar.get_info_avatar();
        if (p_info_avatar == null) {
            return false;
        }

        if (p_info_avatar.info_weapon_type != p_item.get_info_item().info_type) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The checks run in a fixed order, and the first that applies decides the state. The order is:
    /// type match, the avatar's grade cap, hiding the equipped default weapon itself (same db id),
    /// the normal state when nothing or a default weapon is equipped, the same_weapon state for the
    /// same table id, and finally the exclusivity and grade rules.
    /// </summary>
    public static e_weapon_list_slot_state get_weapon_list_slot_state__equip(char_item p_item, obj_container p_target_avatar) {
        if (!is_visible_in_avatar_inven(p_item, p_target_avatar)) {
            return e_weapon_list_slot_state.not_listup;
        }

        if (p_target_avatar.get_avatar_grade() < p_item.get_grade()) {
            return e_weapon_list_slot_state.greater_grade_than_avatar;
        }

        char_item z_target_weapon = p_target_avatar.get_equip_weapon();

        if (z_target_weapon != null && (z_target_weapon.get_db_id() == p_item.get_db_id()) && p_item.is_default_weapon()) {
            return e_weapon_list_slot_state.not_listup;
        }
        if (z_target_weapon == null || z_target_weapon.is_default_weapon()) {
            return e_weapon_list_slot_state.normal;
        }

        if (z_target_weapon.get_info_item().info_id == p_item.get_info_item().info_id) {
            return e_weapon_list_slot_state.same_weapon;
        }

        info_avatar z_info_avatar = p_target_avatar.get_info_avatar();
        if (z_info_avatar == null) {
            return e_weapon_list_slot_state.not_listup;
        }

        // Example: with a non-exclusive grade 4 weapon equipped, a non-exclusive grade 3 item is
        // less_grade_than_current, while an exclusive grade 3 item is normal. With an exclusive
        // weapon equipped, a non-exclusive item of any grade is flagged.
        if (z_target_weapon.is_exclusive_weapon(z_info_avatar)) {
            if (!p_item.is_exclusive_weapon(z_info_avatar)) {
                return e_weapon_list_slot_state.cur_exclusive_target_not_exclusive;
            } else {
                if(p_item.get_grade() < z_target_weapon.get_grade()) {
                    return e_weapon_list_slot_state.less_grade_than_current;
                }
            }
        } else if (!p_item.is_exclusive_weapon(z_info_avatar) && p_item.get_grade() < z_target_weapon.get_grade()) {
            return e_weapon_list_slot_state.less_grade_than_current;
        }

        return e_weapon_list_slot_state.normal;
    }

    /// <summary>
    /// Hides the equipped weapon itself and marks items graded above it. Unlike the equip list, no
    /// type, avatar grade or default-weapon check applies here.
    /// </summary>
    public static e_weapon_list_slot_state get_weapon_list_slot_state__enchant(char_item p_item, obj_container p_target_avatar) {
        char_item z_target_weapon = p_target_avatar.get_equip_weapon();

        if (z_target_weapon != null && (z_target_weapon.get_db_id() == p_item.get_db_id())) {
            return e_weapon_list_slot_state.not_listup;
        }

        info_avatar z_info_avatar = p_target_avatar.get_info_avatar();
        if (z_info_avatar == null) {
            return e_weapon_list_slot_state.not_listup;
        }

        // With no equipped weapon there is no grade to compare against, so the item counts as
        // normal.
        if (z_target_weapon != null && z_target_weapon.get_grade() < p_item.get_grade()) {
            return e_weapon_list_slot_state.greater_grade_than_current;
        }

        return e_weapon_list_slot_state.normal;
    }

    /// <summary>
    /// Requires a valid item, an avatar grade at least the item's grade, and a matching weapon
    /// type. Only an equipped exclusive weapon adds limits: the new item must also be exclusive and
    /// strictly higher graded. Example: equipped exclusive grade 3, candidate exclusive grade 3
    /// gives false, while grade 4 gives true.
    /// </summary>
    public static bool is_able_to_equip(obj_container p_own_avatar, char_item p_target_item) {
        if (p_target_item == null || p_target_item.get_info_item() == null) {
            return false;
        }

        if (p_own_avatar.get_avatar_grade() < p_target_item.get_grade()) {
            return false;
        }

        info_avatar p_info_avatar = p_own_avatar.get_info_avatar();
        if (p_info_avatar == null) {
            return false;
        }

        if (p_info_avatar.info_weapon_type != p_target_item.get_info_item().info_type) {
            return false;
        }

        char_item z_target_weapon = p_own_avatar.get_equip_weapon();
        if (z_target_weapon == null || z_target_weapon.is_default_weapon()) {
            return true;
        }

        bool z_able = true;
        if (z_target_weapon.is_exclusive_weapon(p_info_avatar)) {
            if (!p_target_item.is_exclusive_weapon(p_info_avatar)) {
                z_able = false;
            } else {
                if (p_target_item.get_grade() <= z_target_weapon.get_grade()) {
                    z_able = false;
                }
            }
        }

        return z_able;
    }

    /// <summary>
    /// Sorts the given list in place. Only grade is supported; any other key is reported and the
    /// list is left as it was.
    /// </summary>
    public static void sort_item_list(e_sort_by p_sort_by, e_sort_order p_sort_order, List<char_item> p_item_list) {
        List<char_item> z_item_list = p_item_list;

        switch (p_sort_by) {
            case e_sort_by.grade:
                sort_item_list__by_grade(p_sort_order, z_item_list, null);
                break;
            default:
                log_reporter.ReportError(string.Format("sort_item_list failed. there is no enum {0}.", p_sort_by));
                break;
        }
    }

    public static void sort_item_list__info_item(e_sort_by p_sort_by, e_sort_order p_sort_order, List<info_item> p_item_list) {
        List<info_item> z_item_list = p_item_list;

        switch (p_sort_by) {
            case e_sort_by.grade:
                sort_item_list__by_grade(p_sort_order, null, z_item_list);
                break;
            default:
                log_reporter.ReportError(string.Format("sort_item_list failed. there is no enum {0}.", p_sort_by));
                break;
        }
    }

    /// <summary>
    /// Exactly one list is expected. The char_item list is used when it is non-null, otherwise the
    /// info_item list is sorted.
    /// </summary>
    private static void sort_item_list__by_grade(e_sort_order p_sort_order, List<char_item> p_item_list, List<info_item> p_item_list__info_item) {
        if (p_item_list != null) {
            ItemComparer__Grade cmp = new ItemComparer__Grade();
            cmp.set_order(p_sort_order);
            p_item_list.Sort(cmp);
        } else {
            ItemComparer__Grade__info_item cmp = new ItemComparer__Grade__info_item();
            cmp.set_order(p_sort_order);
            p_item_list__info_item.Sort(cmp);
        }
    }

    /// <summary>
    /// The factor starts at -1, which reverses CompareTo to give descending grades. Example: grades
    /// 1, 3, 2 sort to 3, 2, 1. set_order only switches the factor to ascending; any other order
    /// leaves it unchanged. List.Sort is not stable, so items of equal grade may change places.
    /// </summary>
    public class ItemComparer__Grade : IComparer<char_item> {
        private int _order_factor = -1;

        public ItemComparer__Grade() {
        }

        public void set_order(e_sort_order p_sort_order) {
            if (p_sort_order == e_sort_order.ascending) {
                _order_factor = 1;
            }
        }

        public int Compare(char_item p_data_1, char_item p_data_2) {
            int z_data_1 = p_data_1.get_grade();
            int z_data_2 = p_data_2.get_grade();
            return _order_factor * z_data_1.CompareTo(z_data_2);
        }
    }

    public class ItemComparer__Grade__info_item : IComparer<info_item> {
        private int _order_factor = -1;

        public ItemComparer__Grade__info_item() {
        }

        public void set_order(e_sort_order p_sort_order) {
            if (p_sort_order == e_sort_order.ascending) {
                _order_factor = 1;
            }
        }

        public int Compare(info_item p_data_1, info_item p_data_2) {
            int z_data_1 = p_data_1.info_grade;
            int z_data_2 = p_data_2.info_grade;
            return _order_factor * z_data_1.CompareTo(z_data_2);
        }
    }

    /// <summary>
    /// Follows the item's set group to the avatars in that group, then to the highest-grade avatar
    /// in the first avatar's group. It returns that avatar's first weapon-type skill. Any missing
    /// step returns null, and only a missing item is reported as an error.
    /// </summary>
    public static skill_data get_weapon_skill_data_from_weapon(int p_item_table_id) {
        info_item z_info_item = table_item.singleton.get_item(p_item_table_id);
        if(z_info_item == null) {
            log_reporter.ReportError("null == _z_info_item");
            return null;
        }
        int z_set_group_id = z_info_item.info_set_group_id;
        List<info_avatar> z_info_avatar_list = table_avatar.singleton.get_avatar_list_with_same_set_group(z_set_group_id);
        if(z_info_avatar_list == null || z_info_avatar_list.Count <= 0) return null;
        info_avatar z_info_avatar = util_avatar.find_max_grade_avatar_in_same_group(z_info_avatar_list[0].info_id);
        if(z_info_avatar == null) return null;
        List<skill_data> z_skill_data_list = z_info_avatar.get_skill_data_list();
        if(z_skill_data_list == null || z_skill_data_list.Count <= 0) return null;
        skill_data z_target_skill_data = z_skill_data_list.Find(p_element => p_element._type == e_skill_type.weapon);

        return z_target_skill_data;
    }

    /// <summary>
    /// Enchanting adds base × step × the enchant row's coefficient. Example: ATK 100, step 3,
    /// coefficient 0.05 gives 100 + 15 = 115. A step of 0 or less, or no enchant row, gives the
    /// base value.
    /// </summary>
    public static float get_atk(info_item p_info_item, int p_enchant_step) {
        float z_atk = p_info_item.info_ATK;

        if (0 < p_enchant_step) {
            info_weapon_enchant z_info_weapon_enchant = table_item.singleton.find_item_enchant__for_calc(
                p_info_item.info_weight_en_id, p_info_item.info_grade, p_enchant_step);
            if (z_info_weapon_enchant != null) {
                z_atk += p_info_item.info_ATK * p_enchant_step * z_info_weapon_enchant.info_ATK;
            }
        }

        return z_atk;
    }

    /// <summary>
    /// Same enchant scaling as get_atk, using the PHY_DEF base and coefficient.
    /// </summary>
    public static float get_phy_def(info_item p_info_item, int p_enchant_step) {
        float z_phy_def = p_info_item.info_PHY_DEF;

        if (0 < p_enchant_step) {
            info_weapon_enchant z_info_weapon_enchant = table_item.singleton.find_item_enchant__for_calc(
                p_info_item.info_weight_en_id, p_info_item.info_grade, p_enchant_step);
            if (z_info_weapon_enchant != null) {
                z_phy_def += p_info_item.info_PHY_DEF * p_enchant_step * z_info_weapon_enchant.info_PHY_DEF;
            }
        }

        return z_phy_def;
    }

    /// <summary>
    /// Same enchant scaling as get_atk, using the HP base and coefficient.
    /// </summary>
    public static float get_hp(info_item p_info_item, int p_enchant_step) {
        float z_hp = p_info_item.info_HP;

        if (0 < p_enchant_step) {
            info_weapon_enchant z_info_weapon_enchant = table_item.singleton.find_item_enchant__for_calc(
                p_info_item.info_weight_en_id, p_info_item.info_grade, p_enchant_step);
            if (z_info_weapon_enchant != null) {
                z_hp += p_info_item.info_HP * p_enchant_step * z_info_weapon_enchant.info_HP;
            }
        }

        return z_hp;
    }

    /// <summary>
    /// True when the step has reached or passed info_max_enchant. Example: a maximum of 10 with
    /// step 10 gives true. A null item gives false.
    /// </summary>
    public static bool is_max_enchanted(info_item p_info_item, int p_enchant_step) {
        if(p_info_item==null)
            return false;

        int z_max_enchant = p_info_item.info_max_enchant;
        if(z_max_enchant<=p_enchant_step)
            return true;
        return false;
    }
}
