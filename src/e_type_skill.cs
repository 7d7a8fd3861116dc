/*
 * Skill kinds base, active and passive, numbered 0 to 2.
 */
using UnityEngine;

public enum e_type_skill
{
    e_base,
    e_active,
    e_passive,
}
