using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A root transform plus indexed child points used as spawn positions.
/// </summary>
public class obj_pos_data : MonoBehaviour
{
    public Transform                    _root;  // 이 스크립트 연동시 루트 루트가 자기자신일경우 아무대도 적을 필요없음
    public List<Transform>              _lst_pos = new List<Transform>();   

    // Use this for initialization
    void Awake()
    {
       
    }

    // Use this for initialization
    void Start()
    {
        // Until Start has run, _root may still be null and set_trans or reset would throw.
        if (_root == null)
        {
            _root = gameObject.transform;
        } 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void set_trans(Vector3 p_pos, Quaternion p_rot)
    {        
        _root.position = (p_pos);
        _root.rotation = (p_rot);
    }

    public void reset()
    {
        _root.position = (Vector3.zero);
        _root.rotation = (Quaternion.identity);
    }
    
	public Transform get_trans_by_idx(int p_idx)
    {
        if( p_idx < 0 )
        {
            return null;
        }

		// Returns null for any index outside 0..Count-1 rather than throwing.
		if (p_idx >= _lst_pos.Count || _lst_pos.Count == 0) 
		{
			return null;
		}
	
        return _lst_pos[p_idx];
    }
}
