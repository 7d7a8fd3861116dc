using UnityEngine;
using ZENVOVIA;

//==================================================
// note : 범용 리스트 용 슬롯에 표시해야하는 정보
//==================================================
public class ui_item_slot_type4 : ui_item_slot_base
{
}
