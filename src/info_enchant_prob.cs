/// <summary>
/// An avatar enchant chance. table_avatar only declares a list of them; nothing reads or fills
/// it.
/// </summary>
public class info_enchant_prob
{
}
