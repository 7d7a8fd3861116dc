/*
 * Exposes a tunable time-scale blending duration, 0.2 by default, through a singleton assigned in
 * Awake.
 */
using UnityEngine;

public class mgr_skill_scene_effect_test : MonoBehaviour 
{
    private static mgr_skill_scene_effect_test m_singleton;
    public static mgr_skill_scene_effect_test singleton { get { return m_singleton; } }
    public float _time_scale_blending_duration = 0.2f;
    
	void Awake() 
    {
        m_singleton = this;
	}
}
