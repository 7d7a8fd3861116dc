/*
 * One threat entry: source cid (-1 when empty), accumulated value and a full-threat flag.
 */
using UnityEngine;

public class agro_info {
    public int          _cid = -1;
    public bool         _b_full;
    public float        _agro_val;

    public agro_info() {
    }

    public void clear() {
        _b_full = false;
        _cid = -1;
        _agro_val = 0;
    }

}
