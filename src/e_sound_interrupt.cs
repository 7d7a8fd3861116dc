using UnityEngine;

/// <summary>
/// The numbered list in these comments starts at 1, but DontCare's value is 0.
/// </summary>
public enum e_sound_interrupt
{
    DontCare,                         // 1. 상관없음. 그냥 플레이만 합니다.
    Interrupt,                        // 2. 같거나 다른 사운드를 모두 중지시키고 재생합니다. 단, 중지되는 사운드에 대한 델리게이트는 새로 호출합니다.
    DontInterrupt,                    // 3. 아무 사운드도 재생중이지 않을 때만 재생합니다. 
    DontInterruptButInterruptOthers,  // 4. 아무 사운드도 재생중이지 않을 때만 재생합니다. 단, 실행중인 사운드가 있다면 다른 같은 밴크의 사운드는 정지합니다.
}
