using UnityEngine;


public enum e_structure_type
{
    _e_monastery = 0,       // 수도원
    _e_thieves_guild = 1,   // 도둑 길드
    _e_budokan_guild = 2,   // 무도관 길드
    _e_magic_guild = 3,     // 마법사 길드
    _e_scripture = 4,       // 경전 
    _e_black_market = 5,    // 암시장
    _e_smithy = 6,          // 대장간
    _e_magic_fountain = 7,  // 마력의 샘

    /// <summary>
    /// Explicit values keep _e_max equal to the structure count, eight.
    /// </summary>
    _e_max = 8,
    _e_invalid = 9,
};
