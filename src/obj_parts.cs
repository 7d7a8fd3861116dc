/*
 * Tracks which item occupies each equipment slot of a character and puts item visuals onto the
 * dummy slots of the obj_container on the same GameObject. Start caches that container. Until it
 * is set, the visual paths return early. chang_parts only swaps the slot entry and asks the
 * container to change animation. chang_parts_base spawns the item prefab and clears the
 * container's dummy items. It then either copies skinned-mesh data onto each dummy slot (replace)
 * or re-parents the item's own objects under each slot (attach). change_base_weapon_skin feeds the
 * avatar's default weapon into that same path once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

public class obj_parts : MonoBehaviour 
{
    /// <summary>
    /// Weapon enchant value; nothing in this class reads or writes it.
    /// </summary>
    public int                              _enchant_w;              // 무기 인첸트 (기본 무기인첸트 식별)
	/// <summary>
	/// Set by change_base_weapon_skin after it applies the default weapon, so later calls return at
	/// once; nothing in this class clears it.
	/// </summary>
	public bool                             _b_base_item_skin;       // 기본 장비 스킨
	/// <summary>
	/// Filled in Start; stays null if the GameObject has no obj_container, which disables every
	/// visual change below.
	/// </summary>
	public obj_container                    _con_owner;              // 장착  owner
    /// <summary>
    /// One item per equip slot; chang_parts removes any item already in the slot before adding, so
    /// a slot never holds two items.
    /// </summary>
    public Dictionary<ZENVOVIA.e_item_equip, char_item> _dic_equip_item  = new Dictionary<ZENVOVIA.e_item_equip,char_item>(); // 현재 모델에 장착된 아이템  
    
    public obj_parts()
    {
		
    }
	
	public void Awake()
	{			
		
	}
	
	// Use this for initialization
	void Start () 
    {      
      // Until this runs, chang_parts still updates the dictionary but skips the animation change,
      // and chang_parts_base does nothing.
      _con_owner = gameObject.GetComponent<obj_container>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
  
   /// <summary>
   /// Linear scan comparing each equipped item's get_id with p_id; true on the first match, false
   /// when nothing matches or the dictionary is empty.
   /// </summary>
   public bool is_wear( int p_id )
   {      
	  foreach( char_item _c_item in _dic_equip_item.Values )
	  {
		 if( _c_item.get_id() == p_id )
		 {
            return true;
		 }
	  }

      return false;
   }
   
   public void build_buff()
   {
   }
   
   // 파츠 아이템을 얻는다.
   public char_item get_parts_item(ZENVOVIA.e_item_equip _key)
   {
       // Returns null for an empty slot, where the indexer alone would throw.
       if (_dic_equip_item.ContainsKey(_key)) 
       {
           return _dic_equip_item[_key];
       }
       return null;
   }

   /// <summary>
   /// Clears the slot for p_char_item's equip type even if a different item sits there; an empty
   /// slot is ignored. p_char_item is dereferenced, so it cannot be null.
   /// </summary>
   public void remove_parts(char_item p_char_item)
   {
       ZENVOVIA.e_item_equip _key = p_char_item.get_equip_type();
       if (_dic_equip_item.ContainsKey(_key))
       {
           _dic_equip_item.Remove(_key);
       }
   }

    // 이미 장착된 형식의 아이템을 뺀다  
    public void chang_parts(char_item p_char_item)
    {
        bool _b_leg = false;
        info_item _ref_info_item_old = null;
        info_item _ref_info_item_new = null;

        ZENVOVIA.e_item_equip _equip_type = p_char_item.get_equip_type();
     
        // The old entry must go first because Dictionary.Add below throws when the key already
        // exists.
        if (_dic_equip_item.ContainsKey(_equip_type))
        {
            char_item _c_item = _dic_equip_item[_equip_type];
            _ref_info_item_old = _c_item.get_item();
            _dic_equip_item.Remove(_equip_type);
        }

        _dic_equip_item.Add(_equip_type, p_char_item);
        _ref_info_item_new = p_char_item.get_item();

        // The dictionary is already updated here, so a missing owner only skips the animation
        // change.
        if (null == _con_owner)
        {
            UnityEngine.Debug.Log("processer_item : invalid obj_container");
            return;
        }
      
        _con_owner.change_anim(p_char_item.get_animation());
    }

   // 기본 무기 스킨 변경 
   public void change_base_weapon_skin()
   {
       if (_b_base_item_skin)
           return;

       if (null == _con_owner)
           return;

       // Avatar row, then the item row for its weapon set id; any missing link returns without
       // setting the flag, so a later call can try again.
       info_avatar _info_avatar = table_avatar.singleton.find_avatar(_con_owner.get_avatar_table_id());      
       if (_info_avatar == null)
           return;

       info_item _info_item = table_item.singleton.find_item(_info_avatar.info_weapon_set);
       if (_info_item == null)
           return;

       // A throwaway storage and char_item holding only the weapon set id are built, so the
       // default weapon is drawn without entering _dic_equip_item.
       storage_item _sto = new storage_item();
       _sto.set_item_table_id(_info_avatar.info_weapon_set);

       char_item _item = new char_item();
       _item.set_info(_sto);

       // The flag is set whatever happens inside, since chang_parts_base returns no result.
       chang_parts_base(_item);
       _b_base_item_skin = true;
   }

    // 기본 파츠 붙이기 
    public void chang_parts_base(char_item p_char_item)
    {
        bool _b_leg = false;
        info_item _ref_info_item_new = null;

        _ref_info_item_new = p_char_item.get_item();      
        if (null == _con_owner)
        {
            UnityEngine.Debug.Log("processer_item : invalid obj_container");
            return;
        }
       
        // The spawned prefab only supplies meshes, bones and child objects; the replace and attach
        // branches destroy it on each of their exits.
        obj_item _obj_item = mgr_obj.singleton.create_item(p_char_item.get_res(), Vector3.zero, Quaternion.identity, null);
        if (null == _obj_item)
        {
            return;
        }

        // 해당 인덱스 스킨들을 모두 지운다
        _con_owner.clear_all_dummy_item();

        // item 과의 합침을 결정
       
        // 합성 
        if (_obj_item._e_change == e_item_chg_type._e_replace)
        {
            // _dummy[i] picks the container slot that receives _items[i] and get_dummy(i), so
            // these are read with the same index.
            for (int i = 0; i < _obj_item._dummy.Length; i++)
            {
                int _idx = _obj_item._dummy[i];
                obj_item _ref_obj_item = _con_owner.get_dummy_item(_idx);
                if (null == _ref_obj_item)
                {
                    Object.DestroyObject(_obj_item.gameObject);  //  장착할수 없기 때문에  더미를 날려준다   
                    return;
                }

                // The slot takes the new item before the checks below run, so slots handled in
                // earlier iterations keep their changes if a later check returns.
                _ref_obj_item.change_item(_obj_item);

                if (null != _ref_obj_item._attach)
                {
                    Object.DestroyObject(_ref_obj_item._attach);
                }

                GameObject _ref_item_game_obj = _obj_item._items[i];
                SkinnedMeshRenderer _ref_item_skin_mesh = _ref_item_game_obj.GetComponent<SkinnedMeshRenderer>();

                // 장착 대상 스킨 메쉬렌더러
                if (null == _con_owner.get_skin())
                {
                    Object.DestroyObject(_obj_item.gameObject);  //  장착할수 없기 때문에  더미를 날려준다   
                    return;
                }

                SkinnedMeshRenderer _ref_skin_mesh_renderer = _ref_obj_item.GetComponent<SkinnedMeshRenderer>();
                if (null == _ref_skin_mesh_renderer || null == _ref_item_skin_mesh)
                {
                    Object.DestroyObject(_obj_item.gameObject);  //  장착할수 없기 때문에  더미를 날려준다   
                    return;
                }            

                // Remaps the item mesh's bones onto the owner's skeleton; mesh, material and bones
                // are copied onto the slot's renderer only after this succeeds.
                bool _b = _obj_item.recalc_smr_bones(_ref_item_skin_mesh,_con_owner.get_skin());
                if (!_b)
                {
                    Object.DestroyObject(_obj_item.gameObject);  //  장착할수 없기 때문에  더미를 날려준다   
                    return;
                }

                _ref_skin_mesh_renderer.sharedMesh = _ref_item_skin_mesh.sharedMesh;
                _ref_skin_mesh_renderer.sharedMaterial = _ref_item_skin_mesh.sharedMaterial;
                _ref_skin_mesh_renderer.bones = _ref_item_skin_mesh.bones;

                GameObject _ref_game_dummy = _obj_item.get_dummy(i);
                if (null != _ref_game_dummy)
                {
                    // The dummy's world position and rotation are read before re-parenting and
                    // then written as its local values under the slot.
                    Vector3 _v_d = _ref_game_dummy.transform.position;
                    Quaternion _q_d = _ref_game_dummy.transform.rotation;
                    _ref_game_dummy.transform.parent = _ref_obj_item.transform;
                    _ref_game_dummy.transform.localRotation = _q_d;
                    _ref_game_dummy.transform.localPosition = _v_d;
                    _ref_obj_item._lst_dummy.Add(_ref_game_dummy);
                }
            }

            Object.DestroyObject(_obj_item.gameObject);  // 장착이 완료도엤기 때문에  더미를 날려준다   
        }
        else if (_obj_item._e_change == e_item_chg_type._e_attach)
        {
            // Attach mode re-parents the item's own objects under each slot instead of copying
            // mesh data.
            for (int i = 0; i < _obj_item._dummy.Length; i++)
            {
                int _idx = _obj_item._dummy[i];
                obj_item _ref_obj_item = _con_owner.get_dummy_item(_idx);
                if (null == _ref_obj_item)
                {
                    Object.DestroyObject(_obj_item.gameObject);  //  장착할수 없기 때문에  더미를 날려준다   
                    return;
                }

                // The previous attachment is destroyed and the reference nulled first, so a null
                // _items[i] below leaves the slot with nothing attached.
                if (null != _ref_obj_item._attach)
                {   
                     Object.DestroyObject(_ref_obj_item._attach);
                     _ref_obj_item._attach = null;                
                }

                _ref_obj_item.change_item(_obj_item);

                GameObject _ref_item_game_obj = _obj_item._items[i];
                // A null entry skips only this slot; the loop goes on with the rest.
                if (null == _ref_item_game_obj)
                {
                    continue;
                }

                // World position, rotation and local scale are captured before the parent changes.
                Vector3 _v = _ref_item_game_obj.transform.position;
                Quaternion _q = _ref_item_game_obj.transform.rotation;
                Vector3 _vs = _ref_item_game_obj.transform.localScale;

                // 장착
                _ref_item_game_obj.transform.parent = _ref_obj_item.transform;
                // Scale is restored from the captured local value, the layer is copied from the
                // slot, and the captured world position and rotation are finally written as local
                // values.
                _ref_item_game_obj.transform.localScale =_vs;
                _ref_item_game_obj.transform.localRotation = Quaternion.identity;
                _ref_item_game_obj.transform.localPosition = Vector3.zero;
                _ref_item_game_obj.layer = _ref_obj_item.gameObject.layer;

                _ref_item_game_obj.transform.localRotation = _q;
                _ref_item_game_obj.transform.localPosition = _v;

                // The slot keeps the attached object, so the next attach can destroy it, and its
                // Animation component, null if it has none.
                _ref_obj_item._attach = _ref_item_game_obj;

                _ref_obj_item._animation = _ref_item_game_obj.GetComponent<Animation>();

                GameObject _ref_game_dummy = _obj_item.get_dummy(i);
                if( null != _ref_game_dummy )
                {
                    _ref_obj_item._lst_dummy.Add(_ref_game_dummy);
                }            
            }
            
            // Objects re-parented above are no longer children of the spawned prefab, so
            // destroying it leaves them in place.
            Object.DestroyObject(_obj_item.gameObject);
        }      
    }	
}
