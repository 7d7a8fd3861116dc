/*
 * Plays the listed sprites as a flipbook on unscaled time. Start hides them all. Each Update step
 * then shows one sprite, hides the previous one unless _b_pre_frame_active is true, and wraps back
 * to the first sprite after the last. The first step waits _f_start_delay. Each later step waits
 * _f_Play_time, except that after every _i_delay_frame steps it waits _f_delay_time plus that
 * frame's delta.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class util_sprite_on_off : MonoBehaviour
{
    public List<UISprite> _lst_spr = new List<UISprite>();
    public int _i_delay_frame = 0;
    public float _f_Play_time = 1.0f;
    public float _f_delay_time = 0.0f;
    public float _f_start_delay = 0.0f;

    float _f_time = 0.0f;
    int   _i_frame_count = 0;
    int   _i_delay_frame_count = 0;
    public bool _b_pre_frame_active = false;

    float _f_Update_Deltatime = 0.0f;

	// Use this for initialization
	void Start () 
    {
        for (int ii = 0; ii < _lst_spr.Count; ++ii)
        {
            _lst_spr[ii].gameObject.SetActive(false);
        }
        _i_frame_count = 0;
        _i_delay_frame_count = 0;
        _f_Update_Deltatime = 0.0f;
        _f_time = _f_start_delay;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (0 == _lst_spr.Count)
        {
            return;
        }
        _f_Update_Deltatime += Time.unscaledDeltaTime;
        if (_f_time < _f_Update_Deltatime)
        {
            _lst_spr[_i_frame_count].gameObject.SetActive(true);
            // At index 0 the previous frame is the last sprite, so wrapping hides it when the flag
            // is false.
            if (0 == _i_frame_count)
            {
                if (false == _b_pre_frame_active)
                {
                    _lst_spr[_lst_spr.Count-1].gameObject.SetActive(_b_pre_frame_active);
                }
            }
            else
            {
                _lst_spr[_i_frame_count-1].gameObject.SetActive(_b_pre_frame_active);
            }
            ++_i_frame_count;
            ++_i_delay_frame_count;

            // With _i_delay_frame 3, the waits run as two of _f_Play_time and then one of
            // _f_delay_time, repeating. With 0 or less the counter never matches, so no pause is
            // inserted.
            if (_i_delay_frame_count == _i_delay_frame)
            {
                _f_time = Time.unscaledDeltaTime + _f_delay_time;
                _i_delay_frame_count = 0;
            }
            else
            {
                _f_time = _f_Play_time;
            }

            if (_i_frame_count >= _lst_spr.Count)
            {
                _i_frame_count = 0;
            }
            // The accumulator resets only when a step fires, so the wait is measured from the last
            // step.
            _f_Update_Deltatime = 0.0f;
        }
	}
}
