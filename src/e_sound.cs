/*
 * Three sound categories, _bgm, _effect and _if, numbered 0 to 2.
 */
using UnityEngine;

public enum e_sound
{
    _bgm,
    _effect,
    _if,
}
