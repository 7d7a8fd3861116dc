/// <summary>
/// A HUD background layout of table__hud_bg.
/// </summary>
public class hud_bg_info
{
}
