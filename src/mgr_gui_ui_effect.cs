/*
 * Holds two inspector floats, _flash_duration and _avatar_enchanted_flash_timing, for UI flash
 * effects.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region Canvas : UI_effect_with_text 에 대노 시도
        [Header( "--_flash_duration--" )]
        public float                    _flash_duration = 0.01f;

        [Header( "--_avatar_enchanted_flash_timing--" )]
        public float                    _avatar_enchanted_flash_timing = 0.95f;
        #endregion Canvas
}
