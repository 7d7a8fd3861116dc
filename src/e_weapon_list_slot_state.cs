using UnityEngine;

public enum e_weapon_list_slot_state
{
    /// <summary>
    /// none is 0, so an unset state field reads as none, not as normal.
    /// </summary>
    none, // 없음

    not_listup, // 리스트업 하지 ㅇ낳음

    greater_grade_than_avatar, // 아바타 등급과 다르므로 리스트업 안함

    less_grade_than_current, //  현재 장착한 무기보다 등급이 낮음

    greater_grade_than_current, // 현재 장착한 무기보다 등급이 높음

    same_weapon, // 동일 무기

    cur_exclusive_target_not_exclusive, // 현재 바꾸고자 하는 무기 슬롯이 전용무기 슬롯인데 전용무기 슬롯이 아닌 슬롯에 변경하고 할 때는 활성화 안됨

    normal, // 기본적인 것인데 일단 기존의 quick_list 는 꼭 all_list 를 쳐다봐야 하므로..
}
