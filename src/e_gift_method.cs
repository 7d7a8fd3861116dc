/// <summary>
/// invalid is set to 0, so default(e_gift_method) is invalid; the two methods are 1 and 2.
/// </summary>
public enum e_gift_method
{
    invalid = 0,
    everytime_gift_method = 1,
    onetime_gift_method = 2
};
