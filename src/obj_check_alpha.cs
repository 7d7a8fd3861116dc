/*
 * Fades characters whose colliders overlap this trigger, skipping the owner's own avatar.
 * Characters entering on layer_char in a battle, trace, stand-by or move state are listed. Every
 * Update asks each listed avatar that is not yet faded to fade with blend value _t_blend. On exit,
 * char or enemy avatars leave the list, and OnDisable restores any avatar still faded before
 * clearing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class obj_check_alpha : MonoBehaviour {

    public obj_avatar _owner = null;
    public List<obj_avatar> _lst_obj = new List<obj_avatar>();

    float _t_blend = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        process_alpha_blend();
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        // Only avatars still faded are reset, with the same blend value, before the list is
        // emptied.
        foreach (obj_avatar ava in _lst_obj)
        {
            if (
                null != ava &&
                ava.is_alpha()
                )
            {
                ava.request_alpha_reest(_t_blend);
            }
        }
        _lst_obj.Clear();
    }
    public void process_alpha_blend()
    {
        foreach (obj_avatar ava in _lst_obj)
        {
            if (null != ava && !ava.is_alpha())
            {
                ava.request_alpha(_t_blend);
            }
        }
    }

    public void add_object( obj_avatar p_obj)
    {
        // Duplicates are skipped, so an avatar that enters again is listed once.
        obj_avatar p = _lst_obj.Find(o => o == p_obj);
        if (null == p)
        {
            _lst_obj.Add(p_obj);
        }
    }

    public void remove_object(obj_avatar p_obj)
    {
        _lst_obj.Remove(p_obj);
    }

    public void clear_all()
    { _lst_obj.Clear(); }

    void OnTriggerEnter(Collider other)
    {
        int _layer_char = LayerMask.NameToLayer("layer_char");
        int _layer_enemy = LayerMask.NameToLayer("layer_enemy");
        // Entry accepts layer_char only, while exit also handles layer_enemy.
        if (other.gameObject.layer != _layer_char)
        {
            return;
        }
        obj_container con = other.gameObject.GetComponent<obj_container>();
        if (null == con)
        {
            return;
        }
        // Characters in any other object state are not faded.
        if( !con.is_object_state(OBJ_STATE.BATTLE) 
            && !con.is_object_state(OBJ_STATE.TRACE) 
            && !con.is_object_state(OBJ_STATE.STAND_BY) 
            && !con.is_object_state(OBJ_STATE.MOVE)
            )
        {
            return;
        }

        if (null == _owner)
        {
            return;
        }
        // 가림막과 대상이 맞는 놈인지 체크 ㄱㄱ
        if (con._avatar == _owner)
        {
            // ignore
            return;
        }

        add_object(con._avatar);
    }
    void OnTriggerExit(Collider other)
    {


        int _layer_char = LayerMask.NameToLayer("layer_char");
        int _layer_enemy = LayerMask.NameToLayer("layer_enemy");
        if (other.gameObject.layer != _layer_char
            && other.gameObject.layer != _layer_enemy
            )
        {
            return;
        }
        obj_container con = other.gameObject.GetComponent<obj_container>();
        if (null == con)
        {
            return;
        }

        // Removal stops further fade requests; resets happen only in OnDisable, for avatars still
        // listed.
        remove_object(con._avatar);
    }
}
