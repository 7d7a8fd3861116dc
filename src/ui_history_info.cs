/// <summary>
/// What a history panel (ui_history_stack) was made to show.
/// </summary>
public class ui_history_info
{
}
