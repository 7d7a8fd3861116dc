/*
 * How a result finished, time over or death; _e_max is 2.
 */
using UnityEngine;

public enum e_type_result_finish
{
    _e_time_over,
    _e_death,

    _e_max,
    _e_invalid
}
