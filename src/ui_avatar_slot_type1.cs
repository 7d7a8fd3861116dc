/// <summary>
/// Avatar slot with the base behaviour unchanged, under its own component type.
/// </summary>
public class ui_avatar_slot_type1 : ui_avatar_slot_base
{
}
