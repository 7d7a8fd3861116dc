/*
 * Produces an item enchant response in-process. request_item_enchant stores the callback and the
 * material id list in fields shared with the coroutine. After 0.1 seconds the coroutine removes
 * each material from the player's inventory. It builds one result per material and marks only the
 * entry at position _success_at as succeeded. It then invokes the callback with a no-error flag
 * and the response.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_fake_server__item_enchant
{
    public void request_item_enchant(string p_target_avatar_id, List<string> p_material_item_id_list, FenteRio.web.on_req__callback p_callback)
    {
        // Both fields are overwritten on each call, and the coroutine reads them only after its
        // delay, not at call time.
        _callback__item_enchant = p_callback;
        _material_item_id_list = p_material_item_id_list;

        StartCoroutine(coroutine__response_to__item_enchant());
    }

    //
    //
    private System.Collections.IEnumerator coroutine__response_to__item_enchant()
    {
        {
            yield return new WaitForSeconds(0.1f);

            packet_item_enchant.response _resp = new packet_item_enchant.response();

            {
                _resp._st_item_enchant_result_list = new List<st_item_enchant_result>();
                string _z_player_aid = obj_control.get_user_aid();

                // With _success_at 2 and three materials the results are false, true, false. A
                // _success_at of 0, or one above the material count, leaves every result false.
                for (int ii = 0; ii < _material_item_id_list.Count; ++ii)
                {
                    string _z_item_id = _material_item_id_list[ii];
                    // Each material is removed whether or not its result succeeds.
                    mgr_inven.singleton.remove_item(_z_player_aid, _z_item_id);

                    bool _z_is_succeed = false;
                    if ((_success_at - 1) == ii)
                    {
                        _z_is_succeed = true;
                    }
                    st_item_enchant_result _z_st_item_enchant_result = new st_item_enchant_result();
                    _z_st_item_enchant_result._b_succeed = _z_is_succeed;
                    _resp._st_item_enchant_result_list.Add(_z_st_item_enchant_result);
                }
                // The shared list is cleared once consumed, so it holds nothing between requests.
                _material_item_id_list = null;
            }


            bool _z_no_error = true;

            // The callback receives a two-element array: the no-error bool first, then the
            // response packet.
            object[] _z_parameters = new object[] { _z_no_error, _resp };
            _callback__item_enchant(_z_parameters);
        }
    }
}
