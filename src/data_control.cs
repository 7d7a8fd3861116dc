/// <summary>
/// Declares an empty type that has only a parameterless constructor.
/// </summary>
public class data_control
{
	public data_control()
	{
	}
}
