/// <summary>
/// An achievement's shortcut menu, read as a byte from the achievement table (0 reward, 1 PC,
/// 2 equipment, 3 contract, 4 skill, 5 stage, 6 gacha, 7 alchemy, 8 guild, 9 guild invite). No code
/// names a value.
/// </summary>
public enum e_move_menu_type
{
}
