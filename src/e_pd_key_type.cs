/// <summary>
/// Backed by int; _stop_frame is 0 and _scale_dalta is 1.
/// </summary>
public enum e_pd_key_type : int
{
	_stop_frame,
	_scale_dalta,
}
