/*
 * Slot variant that adds nothing to ui_user_slot_base and only gives a separate component type.
 */
using UnityEngine;

public class ui_user_slot_type4 : ui_user_slot_base
{
}
