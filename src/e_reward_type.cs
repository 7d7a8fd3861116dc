/// <summary>
/// An achievement's reward kind, read as a byte from the achievement table (0 ruby, 1 equipment,
/// 2 contract). No code names a value.
/// </summary>
public enum e_reward_type
{
}
