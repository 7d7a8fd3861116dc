/// <summary>
/// The item_info a mail gift or an equipment reward names (controller_packets.cs). It is only held
/// there: no code reads or sets a member.
/// </summary>
public class item_info
{
}
