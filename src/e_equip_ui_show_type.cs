/// <summary>
/// Two display styles: gray is 0 and only_plus_image is 1.
/// </summary>
public enum e_equip_ui_show_type
{
	gray,
	only_plus_image,
}
