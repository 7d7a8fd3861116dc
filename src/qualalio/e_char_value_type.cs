/*
 * Declares a one-member enum whose only value, e_lv, is zero.
 */
namespace qualalio
{
	public enum e_char_value_type
	{
		e_lv = 0
	}
}
