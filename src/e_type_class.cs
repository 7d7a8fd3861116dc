/*
 * Class kinds: invalid at -1, knight 0, wizard 1, and npc set to 100.
 */
using UnityEngine;

public enum e_type_class
{
    _e_invalid_type = -1,
    _e_knight,
    _e_wizard,
    _e_npc = 100
}
