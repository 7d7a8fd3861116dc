/// <summary>
/// Picks a button style from marker components on the parent widget, gets a button of that style
/// from the GUI manager and parents it under the widget. The markers are checked in a fixed order:
/// main_2, then main_3, then sub, then sub_2. The first one found wins. With no marker the main_01
/// style is used.
/// </summary>
public class util_button
{
    enum e_button_type
    {
        main_01,
        main_02,
        main_03,
        sub_01,
        sub_02,
    }

    public static ui_button create_button(UIWidget p_parent)
    {
        e_button_type _z_button_type = e_button_type.main_01;

        // The loop body runs once and exists only so that break can skip the remaining checks
        // after the first match.
        while (true)
        {
            if (p_parent.gameObject.GetComponent<ui_create_button_main_2>() != null)
            {
                _z_button_type = e_button_type.main_02;
                break;
            }

            if (p_parent.gameObject.GetComponent<ui_create_button_main_3>() != null)
            {
                _z_button_type = e_button_type.main_03;
                break;
            }

            if (p_parent.gameObject.GetComponent<ui_create_button_sub>() != null)
            {
                _z_button_type = e_button_type.sub_01;
                break;
            }

            if (p_parent.gameObject.GetComponent<ui_create_button_sub_2>() != null)
            {
                _z_button_type = e_button_type.sub_02;
                break;
            }

            break;
        }

        ui_button _z_button = null;
        switch (_z_button_type)
        {
            case e_button_type.main_01:
                _z_button = mgr_gui.singleton.get_ui_button_main_1();
                break;
            case e_button_type.main_02:
                _z_button = mgr_gui.singleton.get_ui_button_main_2();
                break;
            case e_button_type.main_03:
                _z_button = mgr_gui.singleton.get_ui_button_main_3();
                break;
            case e_button_type.sub_01:
                _z_button = mgr_gui.singleton.get_ui_button_sub_1();
                break;
            case e_button_type.sub_02:
                _z_button = mgr_gui.singleton.get_ui_button_sub_2();
                break;
        }

        // Parenting reads the returned button's transform, so a null button from the manager
        // throws here.
        util_common.set_parent(p_parent.transform, _z_button.transform);

        return _z_button;
    }
}
