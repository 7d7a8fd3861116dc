/*
 * Cycles a button through a list of states. Each click moves to the next state, wrapping to the
 * first, and calls that state's callback. It then shows only the state sprite whose position in
 * _state_sprite_list matches the new index. set_data attaches the button to a parent, sizes its
 * background and state sprites from layout widgets and sets the starting index.
 */
using UnityEngine;
using System.Collections.Generic; // List

public class ui_state_button : MonoBehaviour
{
    //-----------------------------------------------------------------------------

    public class state
    {
        public int _state = 0;
        public int _sprite_index = 0;
        public query_empty _callback = null;
    }

    //-----------------------------------------------------------------------------
    
    public UISprite             _sprite_bg          = null;

    public UISprite[]           _state_sprite_list  = null;


    //-----------------------------------------------------------------------------

    private List<state>			_state_list             = null;
    private int                 _current_state_index    = 0;

    //-----------------------------------------------------------------------------

    public void set_data(List<state> p_state_list, int p_initial_state_index, UIWidget p_parent, UIWidget p_transforminfo_bg, UIWidget p_transforminfo_fg)
    {
        _state_list = p_state_list;
        
        util_common.set_parent(p_parent.transform, transform);
        // After reparenting, the world position is matched to the parent's.
        util_common.set_same_worldposition(p_parent.transform, transform);

        // Either layout widget may be null to keep the current size; the colliders are resized to
        // match.
        if (null != p_transforminfo_bg)
        {
            _sprite_bg.width  = p_transforminfo_bg.width;
            _sprite_bg.height = p_transforminfo_bg.height;
            _sprite_bg.ResizeCollider();
        }
        if (null != p_transforminfo_fg)
        {
            for (int i = 0; i < _state_sprite_list.Length; ++i)
            {
                UISprite sprite = _state_sprite_list[i];
                if (null == sprite)
                {
                    continue;
                }
                sprite.width  = p_transforminfo_fg.width;
                sprite.height = p_transforminfo_fg.height;
                sprite.ResizeCollider();
            }
        }
        
        // The button starts at the given initial index.
        this._current_state_index = p_initial_state_index;
        // No callback runs for the starting state; only the sprites are updated.
        this.update_ui__state(_current_state_index);
    }
    
    private void update_ui__state(int p_state_index)
    {
        // An index outside the sprite array, such as -1, leaves every state sprite hidden.
        for (int i = 0; i < _state_sprite_list.Length; ++i)
        {
            UISprite sprite = _state_sprite_list[i];
            if (null == sprite)
            {
                continue;
            }

            bool activated = (p_state_index == i);
            
            util_common.set_active(sprite.gameObject, activated);
        }

        _current_state_index = p_state_index;
    }

    public void on_click()
    {
        ++_current_state_index;
        // Example with two states: index 1 becomes 2 and wraps to 0. The new state's callback runs
        // before the sprites change.
        if (_state_list.Count <= _current_state_index)
        {
            _current_state_index = 0;
        }

        state new_state = _state_list[_current_state_index];
        if (null != new_state
            && null != new_state._callback)
        {
            new_state._callback();
        }

        update_ui__state(_current_state_index);
    }
}
