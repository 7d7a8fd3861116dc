using UnityEngine;

// 아바타 모델링 부품 종류
public enum e_type_dummy_parts
{
    /// <summary>
    /// Values run 0 to 4 in order; five parts with no max member.
    /// </summary>
    _e_helmet,
    _e_face,
    _e_body,
    _e_w_right,
    _e_w_left,
}
