/*
 * Keeps a threat table for _owner: a list of per-cid accumulated values kept in descending order,
 * plus a separate _full entry that overrides the list while set. calc_agro_info adds threat from a
 * source, and reset_agro_info prunes sources that mgr_obj.singleton can no longer find or reports
 * dead. get_top_agro_info then picks the current target.
 */
using UnityEngine;
using System.Collections.Generic;

public class obj_agro : MonoBehaviour {
    public obj_container _owner = null;
    public agro_info _full = new agro_info();
    public List<agro_info> _lst_agro = new List<agro_info>();
    public List<agro_info> _lst_temp = new List<agro_info>();


    /// <summary>
    /// Descending by _agro_val, so _lst_agro[0] holds the highest value.
    /// </summary>
    static int compare_func(agro_info a, agro_info b) {
        return b._agro_val.CompareTo(a._agro_val);
    }

    // Use this for initialization
    void Awake () {
        // This replaces the list made by the field initializer, so entries added before Awake are
        // lost.
        _lst_agro = new List<agro_info>();
    }

    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
     
    }

    /// <summary>
    /// Sources that mgr_obj cannot find skip the dead and friend checks and are still recorded.
    /// </summary>
    public void calc_agro_info( int p_cid, float p_agro_val ) {
        obj_container obj_new = mgr_obj.singleton.get_obj_by_cid( p_cid );
        if( null != obj_new  ) {
            if( obj_new.is_dead() ) {
                return;
            }

            // 아군의 어그로는 고려하지 않는다. 
            // 최초 어그로는 되지만, 죽었다가 뜰때는 리셋하므로...
            if( obj_new.get_friend_ship() == _owner.get_friend_ship() ) {
                return;
            }
            Debug.Log( string.Format("calc_agro_info {0} ,{1}, {2}", obj_new.get_avatar_table_id(), _owner.get_friend_ship(), obj_new.get_friend_ship() ) );
        }

        // A new source is appended without sorting. The list is re-sorted only when an existing
        // entry grows, so a new entry may sit below lower values until then.
        agro_info agro = get_agro_info(p_cid); 
        if ( null == agro ) {
            add_agro_info( p_cid, p_agro_val );
            return;
        }

        agro._agro_val += p_agro_val;
        sort_agro_info();
    }

    /// <summary>
    /// With p_full set, the source replaces the full entry outright. Otherwise it adds to the list
    /// like the other overload, and neither path makes the dead or friend check.
    /// </summary>
    public void calc_agro_info( int p_cid, float p_agro_val, bool p_full ) {
        if (p_full)
        {
            _full.clear();
            _full._agro_val = p_agro_val;
            _full._cid = p_cid;
            _full._b_full = true;
            return;
        }
        else
        {
            agro_info agro = get_agro_info(p_cid);
            if (null == agro)
            {
                add_agro_info(p_cid, p_agro_val);
                return;
            }

            agro._agro_val += p_agro_val;
            sort_agro_info();
        }
    }

    public void add_agro_info( int p_cid, float p_agro_val ) {
        agro_info agro = new agro_info();

        agro._cid = p_cid;
        agro._agro_val = p_agro_val;

        _lst_agro.Add( agro );
    }

    // 풀어그로는 별도로 관리한다. 
    public void remove_agro_info_full( int p_cid ) {
        if( _full._cid == p_cid ) {
            _full.clear();
        }
    }

    public void remove_agro_info( int p_cid ) {
        // Also clears the full entry when it belongs to the same cid.
        remove_agro_info_full( p_cid );

        agro_info tmp = null;
        int _max = _lst_agro.Count;
        for( int i = 0; i < _max; ++ i ) {
            tmp = _lst_agro[i];
            if( tmp._cid == p_cid ) {
                // Only the first entry for the cid is removed, and returning at once stops the
                // loop from indexing past the shortened list with the old _max.
                _lst_agro.Remove( tmp );
                return;
            }
        }
    }

    public void reset_agro_info() {
        obj_container obj = null;
        // The full entry is dropped when its source is missing, inactive or dead. List entries
        // below are dropped only when missing or dead.
        if( _full._cid > -1 ) {
            obj = mgr_obj.singleton.get_obj_by_cid( _full._cid );
            if( null != obj ) {
                if( false == obj.is_active() || obj.is_dead() ) {
                    _full.clear();
                }
            }
            else {
                _full.clear();
            }
        }

        // Entries to drop are gathered first and removed afterwards, so the list is not changed
        // while it is being indexed.
        _lst_temp.Clear();

        int _max = _lst_agro.Count;
        agro_info tmp = null;
        for( int i = 0; i < _max; ++ i ) {
            tmp = _lst_agro[i];
            obj = mgr_obj.singleton.get_obj_by_cid( tmp._cid );
            if( null != obj ) {
                if( obj.is_dead() ) {
                    _lst_temp.Add( tmp );
                }
            }
            else {
                _lst_temp.Add( tmp );
            }
        }

        foreach( agro_info ai in _lst_temp ) {
            _lst_agro.Remove( ai );
        }
        _lst_temp.Clear();
    }

    public void clear() {
        _full.clear();
        _lst_agro.Clear();
    }

    public void sort_agro_info() {
        _lst_agro.Sort( compare_func );
    }

    public agro_info get_agro_info( int p_cid ) {
        int _max = _lst_agro.Count;
        for( int i = 0; i < _max; ++ i ) {
            agro_info tmp = _lst_agro[i];
            if( tmp._cid == p_cid ) {
                return tmp;
            }
        }

        return null;
    }

    public agro_info get_top_agro_info() {
        // A set full entry wins whatever the list holds, and null comes back only when neither
        // exists.
        if( _full._cid > -1 ) { return _full; }

        int _cnt = _lst_agro.Count;
        if ( _cnt <= 0 ) {
            return null;
        }
        return _lst_agro[0];
    }
}
