/*
 * Holds drop entries (kind, amounts, spawned object, used flag) and hands out the first entry not
 * yet used.
 */
using System.Collections.Generic;
using UnityEngine;

public class drop_elem {
	public enum e_type {
		_none = 0,
		_ava = 1,
		_item = 2,
		_coin = 3,
		_consume = 4,
		_pass_ticket = 5
	}

	public e_type _type;
	public bool _used_item = false;
	public int _idx_res = 0;
	public uint _value = 1;
	public uint _drop_id = 1;
	public uint _total;
	public uint _calc_coin;
	public GameObject _drop_item;
}

public class manual_drop_info {
  public List<drop_elem> _lst_ele = new List<drop_elem>();

  /// <summary>
  /// Scans in list order and returns the first entry with _used_item false, or null when the list
  /// is empty or every entry is used; it does not set the flag itself.
  /// </summary>
  public drop_elem get_available( ) {
    foreach( drop_elem ele in _lst_ele ) {
      if( !ele._used_item ) {
        return ele;
      }
    }

    return null;
  }
}
