/// <summary>
/// An episode group and the consume item it costs.
/// </summary>
public class info_episode_group
{
	public int info_id;
	public int info_value_consume;
}
