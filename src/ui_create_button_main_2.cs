/*
 * Declares an empty component with no fields or behavior of its own.
 */
using UnityEngine;

public class ui_create_button_main_2 : MonoBehaviour
{
}
