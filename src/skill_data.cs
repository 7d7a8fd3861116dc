/// <summary>
/// One skill entry of a kind given by _type, with its id.
/// </summary>
public class skill_data
{
	public e_skill_type _type; // 1:active, 2:passive
	public int _id;
}
