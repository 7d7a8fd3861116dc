/*
 * Tracks a notice effect factor: notice_effect_initialize sets it to -1, and notice_effect_setting
 * stores a factor and a direction.
 */
using UnityEngine;
using FenteRio;
public partial class mgr_gui : MonoBehaviour 
{
        float                           _notice_effect_factor = -1;
        AnimationOrTween.Direction      _notice_effect_direction = AnimationOrTween.Direction.Forward;

        public void notice_effect_initialize()
        {
                _notice_effect_factor = -1;
        }
        public void notice_effect_setting(float t, AnimationOrTween.Direction dir)
        {
                _notice_effect_factor = t;
                _notice_effect_direction = dir;
        }

        public bool is_have_notice_effect()
        {
            // A positive factor means the effect is still pending, so true is returned. A negative
            // factor clears the grade-up notice command flag, triggers its state command on the
            // ui_state_mgr context and returns false; this repeats on every call while the factor
            // stays negative. A zero factor returns false with no trigger.
            if (_notice_effect_factor > 0)
            {
                return true;
            }
            else if( _notice_effect_factor < 0)
            {
                power._notice__grade_up_state.isCommandFlag = false;

                ui_state_mgr.singleton.get_context().TriggerEvent( power._notice__grade_up_state._state_command );
            }

            return false;
        }
}
