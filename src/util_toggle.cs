/// <summary>
/// Chooses a toggle style from marker components on the parent widget, gets a toggle of that style
/// from the GUI manager and parents it under the widget. main_2 is checked before vertical_1.
/// main_01 is used when neither marker is present.
/// </summary>
public class util_toggle
{
    enum e_toggle_type
    {
        main_01,
        main_02,
        vertical_01,
    }

    public static ui_toggle create_toggle(UIWidget p_parent)
    {
        e_toggle_type _z_toggle_type = e_toggle_type.main_01;

        // The loop body runs once. break only serves to skip the later check after the first
        // match.
        while (true)
        {
            if (p_parent.gameObject.GetComponent<ui_create_toggle_main_2>() != null)
            {
                _z_toggle_type = e_toggle_type.main_02;
                break;
            }

            if (p_parent.gameObject.GetComponent<ui_create_toggle_vertical_1>() != null)
            {
                _z_toggle_type = e_toggle_type.vertical_01;
                break;
            }

            break;
        }

        ui_toggle _z_toggle = null;
        switch (_z_toggle_type)
        {
            case e_toggle_type.main_01:
                _z_toggle = mgr_gui.singleton.get_ui_toggle_main_1();
                break;
            case e_toggle_type.main_02:
                _z_toggle = mgr_gui.singleton.get_ui_toggle_main_2();
                break;
            case e_toggle_type.vertical_01:
                _z_toggle = mgr_gui.singleton.get_ui_toggle_vertical();
                break;
        }

        // A null toggle from the manager would throw here when its transform is read.
        util_common.set_parent(p_parent.transform, _z_toggle.transform);

        return _z_toggle;
    }
}
