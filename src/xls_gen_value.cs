
/// <summary>
/// Pairs a field string with a value string, both starting as string.Empty.
/// </summary>
public class xls_gen_value
{
    public string _field = string.Empty;
    public string _value = string.Empty;
}
