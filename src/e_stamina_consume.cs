using UnityEngine;
// 스테미나 소모 타입
// 서버쪽과 무조건 일치해야함.
public  enum e_stamina_consume 
{
    /// <summary>
    /// Starts at 1, so a default 0 matches no member; the rest follow as 2 and 3.
    /// </summary>
    e_zone_enter=1,
    e_infinite_zone_enter,
    e_boss_zone,

}
