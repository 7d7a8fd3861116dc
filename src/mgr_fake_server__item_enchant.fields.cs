/*
 * Holds the singleton and the shared state of the item enchant responder. The callback and the
 * material list are written by the request method and read by its coroutine. _success_at is the
 * 1-based material position whose result is marked succeeded.
 */
using System.Collections.Generic;
using UnityEngine;


public partial class mgr_fake_server__item_enchant : MonoBehaviour
{
    // Singleton 
    private static mgr_fake_server__item_enchant m_singleton = null;
    public static mgr_fake_server__item_enchant singleton
    {
        get { return m_singleton; }
    }

    /// <summary>
    /// With 2, the index check in the coroutine matches index 1, which is the second material.
    /// </summary>
    int _success_at = 2; 
    //1 은 첫번째 재료에서 성공
    //2 는 두번째 재료에서 성공

    //
    private FenteRio.web.on_req__callback _callback__item_enchant = null;
    private FenteRio.web.on_req__callback _callback__mode_party_deploy = null;
    private List<string> _material_item_id_list = null;

    //
    //
    // event-callback.

    // Use this for initialization
    void Awake()
    {
        m_singleton = this;
    }

    public void initialize() { }

    
}
