using UnityEngine;

// 특정퀘스트 초기화 타입
public enum e_specific_quest_initialization_type
{
    /// <summary>
    /// none is 0, the value an unset field of this type holds.
    /// </summary>
    none,

    // 개인 공성전
    personal_siege,
}
