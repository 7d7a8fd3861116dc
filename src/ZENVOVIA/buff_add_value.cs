namespace ZENVOVIA
{
	/// <summary>
	/// The points and rates of one buff kind (unlimited, durable, after shock, keep, none), copied
	/// from obj_stat's staging values and summed into its result.
	/// </summary>
	public class buff_add_value
	{
		public buff_value _percent = new buff_value();
		public buff_value _point = new buff_value();

		public void clear()
		{
			_percent.clear();
			_point.clear();
		}

		public void set_percent(buff_value p_percent)
		{
			_percent.set(p_percent);
		}

		public void set_point(buff_value p_point)
		{
			_point.set(p_point);
		}

		public void add(buff_add_value p_value)
		{
			_percent.add(p_value._percent);
			_point.add(p_value._point);
		}
	}
}
