/// <summary>
/// Avatar slot that force-shows the icon and force-hides the class sprite when data is set.
/// </summary>
public class ui_avatar_slot_type3 : ui_avatar_slot_base
{
    public override void set_sprites_active()
    {
        util_common.set_active_force(_sprite_icon.gameObject, true);
        util_common.set_active_force(_sprite_class.gameObject, false);
    }
}
