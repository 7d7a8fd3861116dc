/*
 * Holds a grade value and an array of widgets set from the inspector.
 */
using UnityEngine;

public class ui_grade_transform_info : MonoBehaviour
{
    public int _grade = 0;

    public UIWidget[] _transforminfo;
}
