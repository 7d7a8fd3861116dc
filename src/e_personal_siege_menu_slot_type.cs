/// <summary>
/// Three slots: main is 0, produce 1 and plunder 2.
/// </summary>
public enum e_personal_siege_menu_slot_type
{
	main,
	produce,
	plunder,
}
