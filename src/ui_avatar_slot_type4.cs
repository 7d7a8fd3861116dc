/// <summary>
/// Avatar slot that shows the icon but hides the class sprite when data is set.
/// </summary>
public class ui_avatar_slot_type4 : ui_avatar_slot_base
{
    public override void set_sprites_active()
    {
        util_common.set_active(_sprite_icon.gameObject, true);
        util_common.set_active(_sprite_class.gameObject, false);
    }
}
