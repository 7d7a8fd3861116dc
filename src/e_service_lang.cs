/// <summary>
/// e_invalid is -1, so e_kor is 0 and e_max is 4.
/// </summary>
public enum e_service_lang
{
	e_invalid = -1,
	e_kor,
	e_tw,
	e_jp,
	e_en,
	e_max
}
