using UnityEngine;
using ZENVOVIA;

//==================================================
// note : 슬롯에 표시해야하는 정보
//==================================================
public class ui_item_slot_type1 : ui_item_slot_base
{
}
