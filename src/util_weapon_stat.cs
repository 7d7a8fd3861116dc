/// <summary>
/// Copies a weapon item's stats as integers into a reusable weapon_stat holder. Defense uses
/// physical defense and falls back to magic defense when physical is 0 or below. clear resets every
/// field to 0 so the holder can be reused.
/// </summary>
public class util_weapon_stat
{
    public class weapon_stat
    {
        public int _atk = 0;
        public int _def = 0;
        public int _critical = 0;
        public int _critical_rate = 0;
        public int _dodge_rate = 0;

        public void clear()
        {
            _atk = 0;
            _def = 0;
            _critical = 0;
            _critical_rate = 0;
            _dodge_rate = 0;
        }
    }

    /// <summary>
    /// Only the holder's fields are written, so the caller's reference to the holder is never
    /// replaced.
    /// </summary>
    public static void get_weapon_stat(char_item p_weapon, ref weapon_stat p_weapon_stat)
    {
        p_weapon_stat._atk = (int)p_weapon.get_atk();
        p_weapon_stat._def = (int)p_weapon.get_phy_def();
        if (p_weapon_stat._def <= 0)
        {
            p_weapon_stat._def = (int)p_weapon.get_mag_def();
        }
        p_weapon_stat._critical = (int)p_weapon.get_critical_damage();
        p_weapon_stat._critical_rate = (int)p_weapon.get_critical_rate();
        p_weapon_stat._dodge_rate = (int)p_weapon.get_dodge_rate();
    }
}
