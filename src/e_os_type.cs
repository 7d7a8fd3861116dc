/// <summary>
/// Three values: android is 0, iphone_or_else 1 and WIN 2.
/// </summary>
public enum e_os_type
{
	android,
	iphone_or_else,
	WIN
}
