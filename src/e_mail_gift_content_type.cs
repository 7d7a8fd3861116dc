/// <summary>
/// e_invalid is -1, so e_conpon_event lands on 0, which is the default value.
/// </summary>
public enum e_mail_gift_content_type
{
	e_invalid = -1,
	e_conpon_event,
	e_default,
	e_by_service_lang,
}
