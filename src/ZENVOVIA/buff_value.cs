/*
 * Keeps one float per growth buff in an array indexed by the e_buff value. The named properties
 * each read and write a single slot, while clear, set and add work on the whole array at once,
 * which is how buff_add_value resets, copies and sums its point and percent sets. Two instances
 * line up slot for slot because every one sizes its array the same way.
 */
namespace ZENVOVIA
{
	/// <summary>
	/// One summed value per growth buff (the GD_ keys of e_buff), either all points or all per-mille
	/// rates; obj_stat keeps one of each.
	/// </summary>
	public class buff_value
	{
		/// <summary>
		/// Sized to GD_REDUCE_DAMAGE_RATE + 1 so that key is the last slot, and each GD_ key is
		/// used directly as an index. A key whose value lies past GD_REDUCE_DAMAGE_RATE would throw
		/// IndexOutOfRangeException in its property, and any slot that no property names is still
		/// cleared, copied and summed with the rest.
		/// </summary>
		float[] _values = new float[(int)e_buff.GD_REDUCE_DAMAGE_RATE + 1];

		/// <summary>
		/// Each property maps one e_buff key to its slot; for example GD_ATK reads and writes
		/// _values[(int)e_buff.GD_ATK], so setting it leaves every other key untouched.
		/// </summary>
		public float GD_ADD_PHY_DAMAGE     { get { return _values[(int)e_buff.GD_ADD_PHY_DAMAGE]; } set { _values[(int)e_buff.GD_ADD_PHY_DAMAGE] = value; } }
		public float GD_ADD_MAG_DAMAGE     { get { return _values[(int)e_buff.GD_ADD_MAG_DAMAGE]; } set { _values[(int)e_buff.GD_ADD_MAG_DAMAGE] = value; } }
		public float GD_ATK                { get { return _values[(int)e_buff.GD_ATK]; } set { _values[(int)e_buff.GD_ATK] = value; } }
		public float GD_ATK_SPEED          { get { return _values[(int)e_buff.GD_ATK_SPEED]; } set { _values[(int)e_buff.GD_ATK_SPEED] = value; } }
		public float GD_COOL_TIME_GROUP    { get { return _values[(int)e_buff.GD_COOL_TIME_GROUP]; } set { _values[(int)e_buff.GD_COOL_TIME_GROUP] = value; } }
		public float GD_CRITICAL_RATE      { get { return _values[(int)e_buff.GD_CRITICAL_RATE]; } set { _values[(int)e_buff.GD_CRITICAL_RATE] = value; } }
		public float GD_CRITICAL_DAMAGE    { get { return _values[(int)e_buff.GD_CRITICAL_DAMAGE]; } set { _values[(int)e_buff.GD_CRITICAL_DAMAGE] = value; } }
		public float GD_DAMAGE_RATE        { get { return _values[(int)e_buff.GD_DAMAGE_RATE]; } set { _values[(int)e_buff.GD_DAMAGE_RATE] = value; } }
		public float GD_PHY_DEF            { get { return _values[(int)e_buff.GD_PHY_DEF]; } set { _values[(int)e_buff.GD_PHY_DEF] = value; } }
		public float GD_MAG_DEF            { get { return _values[(int)e_buff.GD_MAG_DEF]; } set { _values[(int)e_buff.GD_MAG_DEF] = value; } }
		public float GD_DODGE_RATE         { get { return _values[(int)e_buff.GD_DODGE_RATE]; } set { _values[(int)e_buff.GD_DODGE_RATE] = value; } }
		public float GD_FIGHTBACK          { get { return _values[(int)e_buff.GD_FIGHTBACK]; } set { _values[(int)e_buff.GD_FIGHTBACK] = value; } }
		public float GD_HIT_RATE           { get { return _values[(int)e_buff.GD_HIT_RATE]; } set { _values[(int)e_buff.GD_HIT_RATE] = value; } }
		public float GD_HP                 { get { return _values[(int)e_buff.GD_HP]; } set { _values[(int)e_buff.GD_HP] = value; } }
		public float GD_HP_FROM_ATK        { get { return _values[(int)e_buff.GD_HP_FROM_ATK]; } set { _values[(int)e_buff.GD_HP_FROM_ATK] = value; } }
		public float GD_HP_FROM_DAM        { get { return _values[(int)e_buff.GD_HP_FROM_DAM]; } set { _values[(int)e_buff.GD_HP_FROM_DAM] = value; } }
		public float GD_HP_MAX             { get { return _values[(int)e_buff.GD_HP_MAX]; } set { _values[(int)e_buff.GD_HP_MAX] = value; } }
		public float GD_MOVE_SPEED         { get { return _values[(int)e_buff.GD_MOVE_SPEED]; } set { _values[(int)e_buff.GD_MOVE_SPEED] = value; } }
		public float GD_MULTI_ELEMENT      { get { return _values[(int)e_buff.GD_MULTI_ELEMENT]; } set { _values[(int)e_buff.GD_MULTI_ELEMENT] = value; } }
		public float GD_RECOVERY_HP        { get { return _values[(int)e_buff.GD_RECOVERY_HP]; } set { _values[(int)e_buff.GD_RECOVERY_HP] = value; } }
		public float GD_LUCKY_COIN         { get { return _values[(int)e_buff.GD_LUCKY_COIN]; } set { _values[(int)e_buff.GD_LUCKY_COIN] = value; } }
		public float GD_LUCKY_AVATAR       { get { return _values[(int)e_buff.GD_LUCKY_AVATAR]; } set { _values[(int)e_buff.GD_LUCKY_AVATAR] = value; } }
		public float GD_LUCKY_ITEM         { get { return _values[(int)e_buff.GD_LUCKY_ITEM]; } set { _values[(int)e_buff.GD_LUCKY_ITEM] = value; } }
		public float GD_LUCKY_EXP          { get { return _values[(int)e_buff.GD_LUCKY_EXP]; } set { _values[(int)e_buff.GD_LUCKY_EXP] = value; } }
		public float GD_LUCKY_EXP_RANK     { get { return _values[(int)e_buff.GD_LUCKY_EXP_RANK]; } set { _values[(int)e_buff.GD_LUCKY_EXP_RANK] = value; } }
		public float GD_COST               { get { return _values[(int)e_buff.GD_COST]; } set { _values[(int)e_buff.GD_COST] = value; } }
		public float GD_REDUCE_DAMAGE_RATE { get { return _values[(int)e_buff.GD_REDUCE_DAMAGE_RATE]; } set { _values[(int)e_buff.GD_REDUCE_DAMAGE_RATE] = value; } }

		public void clear()
		{
			// Zeros every slot, so a following add starts its sum from nothing.
			System.Array.Clear(_values, 0, _values.Length);
		}

		public void set(buff_value p_src)
		{
			// Overwrites every slot with the source's values rather than sharing its array, so
			// later changes to either instance don't reach the other.
			System.Array.Copy(p_src._values, _values, _values.Length);
		}

		public void add(buff_value p_src)
		{
			// Sums slot by slot: with GD_ATK at 10 here and 5 in p_src, it becomes 15 and p_src
			// stays 5. Passing this same instance doubles every slot.
			for (int i = 0; i < _values.Length; ++i)
			{
				_values[i] += p_src._values[i];
			}
		}
	}
}
