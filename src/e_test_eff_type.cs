/*
 * A single value, _noraml, at zero, the enum's default.
 */
using UnityEngine;

public enum e_test_eff_type
{
    _noraml,

}
