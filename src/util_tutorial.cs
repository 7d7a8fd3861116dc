/// <summary>
/// Its single method returns null for every tutorial value given.
/// </summary>
public class util_tutorial
{
    public static ui_panel_base get_tutorial_panel_base(e_qt_tutorial p_enum)
    {
        return null;
    }
}
