/*
 * Price currencies gold and cash; _e_max is 2, _e_invalid 3.
 */
using UnityEngine;

public enum e_type_price
{
    _e_gold,
    _e_cash,

    _e_max,
    _e_invalid,
}
