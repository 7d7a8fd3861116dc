/*
 * Keeps one persistent manager that reloads the game in two steps. request_reset renames this
 * object, sets the charge delay and reset flags, loads the "sc_reset" scene asynchronously and
 * then destroys the stored root_game and root_object. request_restart loads "prinebex", finds the
 * new scene's root objects and destroys that scene's own "mgr_reset" object. It then takes back
 * the singleton and the name, and re-registers the resource, charge and ad managers before
 * charging is initialised. _b_complete is false while either load runs and true once it ends.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class mgr_reset : MonoBehaviour 
{	
    public GameObject _root_game;
    public GameObject _root_object;

    public mgr_resource _mgr_res;
    public mgr_charge _mgr_charge;
    public mgr_ad_plugin _mgr_add;

    public static bool _b_rest = false;
	public AsyncOperation _async_op = null;
    public bool _b_complete = false;
    public bool _b_show_notice = false;
    
    static mgr_reset _singleton;
    public static mgr_reset singleton
    {
        get { return _singleton; }
    }
    
	void Awake ()
	{
        _singleton = this;
        // Keeping this object across scene loads lets the load coroutines below keep running after
        // the scene they were started in is replaced.
        DontDestroyOnLoad(this);
    }
	void Start()
    {
    }
	void Update()
    {
    }

    public void request_reset()
    {
        // With the new name, GameObject.Find("mgr_reset") in load_scene_start finds the new
        // scene's copy rather than this object.
        gameObject.name = "mgr_reset_per";
        mgr_charge._b_delay = true;
        _b_rest = true;
        StartCoroutine(load_scene());
    }
    public IEnumerator load_scene()
    {
        _b_complete = false;

        _async_op = Application.LoadLevelAsync("sc_reset");

        // Checks once per frame until the scene has fully loaded.
        while (!_async_op.isDone)
        {
            yield return 0;
        }

        _async_op = null;

        if (null != _root_object)
        {
            DestroyObject(_root_object);
        }

        if (null != _root_game)
        {
            DestroyObject(_root_game);
        }

        _b_complete = true;
        yield return 0;
    }

    public void request_restart()
    {
        StartCoroutine(load_scene_start());
    }

    public IEnumerator load_scene_start()
    {
        _b_complete = false;

        _async_op = Application.LoadLevelAsync("prinebex");

        while (!_async_op.isDone)
        {
            yield return 0;
        }

        _async_op = null;

        _b_complete = true;        
        _root_game = GameObject.Find("root_game");
        _root_object = GameObject.Find("root_object");

        GameObject _z_inst_rest = GameObject.Find("mgr_reset");
        if (null != _z_inst_rest)
        {      
            DestroyObject(_z_inst_rest);
        }

        // Points the singleton back at this persistent object and restores the usual name once the
        // scene's copy is destroyed.
        _singleton = this;
        _singleton.gameObject.name = "mgr_reset";

        if (_mgr_res != null)
            _mgr_res.reassign_instance();

        if (_mgr_charge != null)
            _mgr_charge.reassign_instance();

        if (_mgr_add != null)
            _mgr_add.reassign_instance();

        // Clears the delay that request_reset set, before Initailize runs.
        mgr_charge._b_delay = false; 
        if (_mgr_charge != null)
        {            
            _mgr_charge.Initailize();
        }

        Debug.Log("load_scene_start()-------------->");
        yield return 0;
    }
}
