/*
 * Declares an empty component with no fields or behavior of its own.
 */
using UnityEngine;

public class ui_create_toggle_vertical_1 : MonoBehaviour
{
}
