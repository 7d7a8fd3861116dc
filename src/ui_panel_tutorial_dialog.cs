/*
 * Declares a panel type that holds one private coroutine handle, _coroutine__show_dialog_result.
 */
using System.Collections;
using System.Collections.Generic;
using FenteRio;

public class ui_panel_tutorial_dialog : ui_panel_base {

    IEnumerator _coroutine__show_dialog_result;


}
