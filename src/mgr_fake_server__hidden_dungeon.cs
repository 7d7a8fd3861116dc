/*
 * Singleton component for hidden dungeon list requests. The request method stores the caller's
 * callback in a field and starts a coroutine that waits 0.1 seconds of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mgr_fake_server__hidden_dungeon : MonoBehaviour
{
	
    // Singleton 
    private static mgr_fake_server__hidden_dungeon m_singleton = null;
    public static mgr_fake_server__hidden_dungeon singleton
    {
        get { return m_singleton; }
    }

    //
    private FenteRio.web.on_req__callback _callback__get_hidden_dungeon_list = null;

    
    //
    //
    // event-callback.

    // Use this for initialization
    void Awake () 
    {
        // Each Awake overwrites the static instance, so the last component to wake is the one
        // returned. Before any has woken, singleton is null.
        m_singleton = this;
    }

    public void initialize() { }

    //
    //
    // request API.
    public void request__get_hidden_dungeon_list(FenteRio.web.on_req__callback p_callback)
    {
        // Only one callback is held, so a second request replaces the stored one.
        _callback__get_hidden_dungeon_list = p_callback;

        StartCoroutine(coroutine__response_to__get_hidden_dungeon_list());
    }  

    //
    //
    // response one to on_req__callback.s
    private IEnumerator coroutine__response_to__get_hidden_dungeon_list()
    {
        {
            yield return new WaitForSeconds(0.1f);
        }
    }   
}
