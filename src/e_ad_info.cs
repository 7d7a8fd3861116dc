/// <summary>
/// The ad publisher whose partner keys mgr_ad_plugin takes from its info_ad list; _none takes none.
/// </summary>
public enum e_ad_info
{
	_none,
	_gurum,
}
