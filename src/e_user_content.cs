/*
 * Content kinds: item 0 and skill 1, with e_null_type at -1.
 */
using UnityEngine;

public enum e_user_content
{
    e_null_type = -1,

    e_item_type,  // 아이템

    e_skill_type, // 스킬
}
