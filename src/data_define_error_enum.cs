/// <summary>
/// An empty class with only a default constructor, holding no data and no behavior.
/// </summary>
public class data_define_error_enum
{
	public data_define_error_enum()
	{
	}
}
