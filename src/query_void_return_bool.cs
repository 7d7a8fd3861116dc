/// <summary>
/// Callback with no parameters that returns a bool.
/// </summary>
public delegate bool query_void_return_bool();
