/// <summary>
/// Terms of use shown from the title; it opens and closes as every panel does.
/// </summary>
public class ui_panel_termsofuse : ui_panel_base
{
}
