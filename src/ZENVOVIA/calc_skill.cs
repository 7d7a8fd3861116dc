namespace ZENVOVIA
{
	/// <summary>
	/// A skill's roll against one target (by cid): hit or miss, normal or critical, and the damage
	/// worked out from them.
	/// </summary>
	public class calc_skill
	{
		public int _cid;
		public bool _b_hit_rate;
		public e_damage _damage_type = e_damage.NORMAL;
		public int _damage;
	}
}
