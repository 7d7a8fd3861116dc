/*
 * Loads Unity objects by a folder name and an asset name. They come from an asset bundle
 * registered under that folder name, or otherwise from Resources. add_assetbundle wraps each
 * bundle in a pool_asset whose _dic_obj caches objects by their name after the last '/', so repeat
 * requests for one asset skip the bundle. Load and folder_search_load work synchronously.
 * load_async, or load_async_no_start followed by start_load_async_info, builds a load_async_info,
 * keeps it in _lst_pool_load and runs its load_ab or load_rs coroutine on this component; the
 * coroutine calls the callback and then sets _b_complete. Awake and reassign_instance set the
 * static singleton that load_ab relies on.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;
using System.Xml;


public class server_info
{
	public string _ip;
	public int _port;
    public server_info()
    {
    }
};

public class patch_info
{
	public string _name;
    public string _cdn_url;
	public int _version;
	
	public patch_info()
	{
	}
};

public class download_info
{
	public int _cur_count;
	public int _max_count;
	public string _cur_name;

	public float _progress_ratio;
	public bool _error;
	public download_info()
	{
	}
};

/// <summary>
/// One registered bundle plus a cache of the objects already loaded from it, keyed by short name.
/// </summary>
public class pool_asset
{
    public WWW _www;
    public AssetBundle _bundle;
    public Dictionary<string, UnityEngine.Object> _dic_obj = new Dictionary<string, UnityEngine.Object>();

    public pool_asset()
    {
    }

    /// <summary>
    /// Unity's Unload(true) also destroys objects already loaded from the bundle, while false keeps
    /// them; nothing happens when no bundle is set.
    /// </summary>
    public void unload(bool p_val)
    {
        if(_bundle != null)
            _bundle.Unload(p_val);
    }
};

/// <summary>
/// State of one asynchronous load: the inputs (_name, _bundle_name, _type_obj, _callback), the
/// request in flight and the result in _obj. The placement, buff and drop fields are carried for
/// the caller; load_rs and load_ab do not read them.
/// </summary>
public class load_async_info
{
    public int _idx_res;
    public UnityEngine.Object _obj;
    public query_async_load _callback;

    public AssetBundleRequest _request_ab;
    public ResourceRequest _request_rs;

    public obj_container _owner;
    public e_res_type _type;

    public GameObject _parent;

    public Vector3 _pos;
    public Quaternion _rot;
    public Vector3 _scale;
    public bool _b_calc_scale;

    public ZENVOVIA.buff_target _buff;
    public int _buff_id;
    public obj_container _caster;

    public string _name = string.Empty;
    public string _bundle_name = string.Empty;

    /// <summary>
    /// Type filter for both loaders; the default accepts any asset type.
    /// </summary>
    public System.Type _type_obj = typeof(UnityEngine.Object);

    public bool _b_complete = false;
    public bool _b_drop_eff = false;
    public bool _b_assetbundle = false;
    public drop_elem _drop_elem;
    
    public load_async_info()
    {
    }

    /// <summary>
    /// A missing asset gives a null asset, and the callback still receives that null. _callback is
    /// cleared before _b_complete is set, so it cannot run a second time.
    /// </summary>
    public IEnumerator load_rs(string p_name)
    {
        _request_rs = Resources.LoadAsync(p_name, _type_obj);

        yield return _request_rs;

        _obj = _request_rs.asset;

        if (_callback != null)
        {
            _callback(_request_rs.asset);
        }

        _callback = null;
        _b_complete = true;
    }

    /// <summary>
    /// When the object is already cached this runs with no yield, so when started through
    /// StartCoroutine it completes before the starting call returns.
    /// </summary>
    public IEnumerator load_ab(string p_bundle_name, string p_name)
    {
        pool_asset _pool = mgr_resource.singleton.get_pool_asset(p_bundle_name);
        if (_pool == null)
        {            
            yield break;
        }

        bool _b_rq_load = false;
        // The cache is checked with p_name but read and loaded with the _name field; every caller
        // here passes _name as p_name, so the two match.
        if (_pool._dic_obj.ContainsKey(p_name))
        {
            _obj = _pool._dic_obj[_name];

            // A cached null counts as a miss and is loaded again.
            if (null != _obj)
            {
                _b_rq_load = false;
            }
            else
            {
                _b_rq_load = true;
            }
        }
        else
        {
            _b_rq_load = true;
        }

        if (_b_rq_load == true)
        {
            _request_ab = _pool._bundle.LoadAssetAsync(_name, _type_obj);

            yield return _request_ab;

            _obj = _request_ab.asset;

            if (null != _obj)
            {
                // Checked again because another request for the same name may have added the
                // object while this one waited on the bundle.
                if (_pool._dic_obj.ContainsKey(_name) == false)
                {
                    _pool._dic_obj.Add(_name, _obj);
                }
            }          
        }
                
        // The callback receives null when the bundle has no such asset.
        if (_callback != null)
        {
            _callback(_obj);
        }

        _callback = null;
        _b_complete = true;
    }
};

public class mgr_resource : MonoBehaviour 
{
    public static server_info _server_info;

    public WWW _download;
	public int _apk_version;

    /// <summary>
    /// Every request built by load_async or load_async_no_start stays here until
    /// remove_load_async_info is called, whether or not it has completed.
    /// </summary>
    public List<load_async_info> _lst_pool_load = new List<load_async_info>();
    /// <summary>
    /// Bundle name to pool_asset, filled by add_assetbundle, which keeps the first bundle given for
    /// each name.
    /// </summary>
    public Dictionary<string, pool_asset> _www_dic_pool = new Dictionary<string, pool_asset>();

	public download_info _download_info = new download_info();

    AsyncOperation _async_load = null;

    static mgr_resource m_singleton;
    /// <summary>
    /// Returns null until some instance has run Awake or reassign_instance.
    /// </summary>
    public static mgr_resource singleton
    {
        get
        {
            if (m_singleton == null)
            {
            }
            return m_singleton;
        }
    }
   
	void Awake()
	{
        m_singleton = this;
	}

    /// <summary>
    /// Called by mgr_reset after the start scene reloads, so the static singleton points at this
    /// instance again.
    /// </summary>
    public void reassign_instance()
    {
        m_singleton = this;
    }

	public bool load_server_info_from_web(string _server_info_url, string _version)	
	{
		return false;
	}

	XmlDocument get_xml_data_from_url(string url)
	{
		return null;
	}

	string read_string_value(XmlDocument _xml_doc, string _elem_name, string _field_name)						
	{
		return null;
	}

	int read_int_value(XmlDocument _xml_doc, string _elem_name, string _field_name)
	{
		return -1;
	}

	patch_info read_patch_info(XmlDocument _xml_doc, string _cdn_url, string _elem_name)
	{
		return null;
	}

	public bool load_patch_info(string _patch_info_url)
	{
        return true;
    }

	public IEnumerator Patch(string _patch_info_url)
	{
        yield return 0;
	}
	
	public download_info get_download_info()
	{
		return null;
	}

	/// <summary>
	/// Returns the text after the last '/' and touches no directory: "a/b/c" gives "c", "a/b/"
	/// gives an empty string, and a name without '/' comes back whole.
	/// </summary>
	public string delete_dir(string _path)	
	{
		string[] _sub_dir = _path.Split('/');
	
		return _sub_dir[_sub_dir.Length - 1];
    }

	/// <summary>
	/// Looks the name up in the bundle as given, without stripping the path as folder_search_load
	/// does, and neither uses nor fills the object cache. An unregistered folder falls back to
	/// Resources.Load.
	/// </summary>
	public TextAsset load_textasset(string _folder_name, string _name)
	{
        pool_asset _bundle = null;
        _www_dic_pool.TryGetValue(_folder_name, out _bundle);
        
	    if(_bundle != null)
        {
            return _bundle._bundle.LoadAsset(_name, typeof(TextAsset)) as TextAsset;
        }
	    else
        {
            return Resources.Load(_name, typeof(TextAsset)) as TextAsset;
        }
    }

    /// <summary>
    /// Resources is also used when the folder's bundle is registered but lacks the asset, and it
    /// gets the full name including any path.
    /// </summary>
    public UnityEngine.Object Load(string _folder_name, string _name)
    {
        UnityEngine.Object _obj = folder_search_load(_folder_name, _name);
        if (null != _obj)
        {
            return _obj;
        }

        return UnityEngine.Resources.Load(_name);
    }

    public UnityEngine.Object Load(string _folder_name, string _name, System.Type p_type)
    {
        UnityEngine.Object _obj = folder_search_load(_folder_name, _name, p_type);
        if (null != _obj)
        {
            return _obj;
        }
        return UnityEngine.Resources.Load(_name, p_type);
    }

    /// <summary>
    /// Indexes the dictionary directly, so an unregistered name throws KeyNotFoundException rather
    /// than returning null.
    /// </summary>
    public pool_asset get_pool_asset(string p_bundle_name)
    {
        pool_asset _assetbundle = _www_dic_pool[p_bundle_name];
        return _assetbundle;
    }

    /// <summary>
    /// The cache key is the short name, so "ui/icon/sword" looks up "sword". A cached object is
    /// returned whatever p_type asks for, and the "game_data" folder always loads a TextAsset,
    /// ignoring p_type. A null result is not cached, so a missing asset is looked up in the bundle
    /// on every call.
    /// </summary>
    private UnityEngine.Object folder_search_load(string _folder_name, string _name, System.Type p_type)
    {
        if (_folder_name == null || _name == null)
        {
            Debug.Log("folder_search_load(), _folder_name or _name is null");
            return null;
        }

        UnityEngine.Object _obj = null;

        // first, find folder
        if (false == _www_dic_pool.ContainsKey(_folder_name))
        {
            return null;
        }

        pool_asset _bundle = _www_dic_pool[_folder_name];
        if (_bundle == null)
        {
            return null;
        }

        // second, check dictionary
        string sz_temp = get_name(_name);

        if (_bundle._dic_obj.ContainsKey(sz_temp) == false) // dictionary key check
        {
            if (_folder_name.Equals("game_data"))
            {
                _obj = textasset_bundle_load(_bundle._bundle, sz_temp);
            }
            else
            {
                _obj = asset_bundle_load(_bundle._bundle, sz_temp, p_type);
            }
           
            if (null != _obj)
            {
                if (_bundle._dic_obj.ContainsKey(sz_temp) == false)
                {
                    _bundle._dic_obj.Add(sz_temp, _obj);
                }
            }
            return _obj;
        }

        return _bundle._dic_obj[sz_temp];
    }

    /// <summary>
    /// Same lookup as the typed overload, but outside "game_data" the bundle is read without a type
    /// filter.
    /// </summary>
    private UnityEngine.Object folder_search_load(string _folder_name, string _name)
    {
        if (_folder_name == null || _name == null)
        {
            Debug.Log("folder_search_load(), _folder_name or _name is null");
            return null;
        }

        UnityEngine.Object _obj = null;

        // first, find folder
        if (false == _www_dic_pool.ContainsKey(_folder_name))
        {
            return null;
        }

        pool_asset _bundle = _www_dic_pool[_folder_name];
        if (_bundle == null)
        {
            return null;
        }

        // second, check dictionary
        string sz_temp = get_name(_name);

        if (_bundle._dic_obj.ContainsKey(sz_temp) == false) // dictionary key check
        {
            if (_folder_name.Equals("game_data"))
            {
                _obj = textasset_bundle_load(_bundle._bundle, sz_temp);
            }
            else
            {
                _obj = asset_bundle_load(_bundle._bundle, sz_temp);
            }

            if (null != _obj)
            {
                if (_bundle._dic_obj.ContainsKey(sz_temp) == false)
                {
                    _bundle._dic_obj.Add(sz_temp, _obj);
                }
            }
            return _obj;
        }

        return _bundle._dic_obj[sz_temp];
    }

    private UnityEngine.Object deep_search_load(string _name)
    {
        return null;
    }

    private UnityEngine.Object deep_search_load(string _name, System.Type p_type)
    {
        UnityEngine.Object _obj = null;
        return _obj;
    }

    private UnityEngine.Object asset_bundle_load(UnityEngine.AssetBundle p_bundle, string _name)
    {
        UnityEngine.Object _obj = null;
        _obj = p_bundle.LoadAsset(_name);
        return _obj;
    }

    private UnityEngine.Object asset_bundle_load(UnityEngine.AssetBundle p_bundle, string _name, System.Type p_type)
    {
        UnityEngine.Object _obj = null;
        _obj = p_bundle.LoadAsset(_name, p_type);       
        return _obj;
    }

    private void asset_bundle_unload(UnityEngine.AssetBundle p_bundle, bool p_val)
    {
        p_bundle.Unload(p_val);
    }

    private UnityEngine.Object textasset_bundle_load(UnityEngine.AssetBundle p_bundle, string _name)
    {
        UnityEngine.Object _obj = null;
        _obj = p_bundle.LoadAsset(_name, typeof(TextAsset));
        return _obj;
    }

    /// <summary>
    /// The first bundle given for a name is kept; a later bundle under the same name is ignored and
    /// not unloaded.
    /// </summary>
    public void add_assetbundle(string p_name, UnityEngine.AssetBundle p_bundle)
    {
        Debug.Log("add_assetbundle ---> " + p_name);

        if(_www_dic_pool.ContainsKey(p_name))
        {
            return;
        }

        pool_asset _assestbundle = new pool_asset();
        _assestbundle._bundle = p_bundle;

        _www_dic_pool.Add(p_name, _assestbundle);
    }

    /// <summary>
    /// Only the folder is checked. _name just has to be non-null, so true does not mean the bundle
    /// holds that asset, and load_ab then yields null.
    /// </summary>
    public bool is_asset_bundle(string _folder_name, string _name)
    {       
        if (_folder_name == null || _name == null)
        {
            return false;
        }
                
        // first, find folder
        if (false == _www_dic_pool.ContainsKey(_folder_name))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Bundle loads keep the short name, which matches the cache keys; Resources loads keep the
    /// full path. When the object is already cached, load_ab finishes inside StartCoroutine, so the
    /// callback runs before this returns.
    /// </summary>
    public load_async_info load_async(string _folder_name, string _name, query_async_load p_callback)
    {
        load_async_info _load_info = new load_async_info();

        _load_info._bundle_name = _folder_name;
        _load_info._callback = p_callback;

        bool _b_assebundle = is_asset_bundle(_folder_name, _name);
        if (_b_assebundle == true)
        {
            _load_info._name = get_name(_name);
            _lst_pool_load.Add(_load_info);
            _load_info._b_assetbundle = true;
            StartCoroutine(_load_info.load_ab(_load_info._bundle_name, _load_info._name));
        }
        else
        {
            _load_info._name = _name;
            _lst_pool_load.Add(_load_info);
            _load_info._b_assetbundle = false;
            StartCoroutine(_load_info.load_rs(_name));
        }

        return _load_info;
    }

    /// <summary>
    /// Builds and registers the request but starts nothing; pass the result to
    /// start_load_async_info to run it.
    /// </summary>
    public load_async_info load_async_no_start(string _folder_name, string _name, query_async_load p_callback)
    {
        load_async_info _load_info = new load_async_info();
        _load_info._callback = p_callback;

        _load_info._bundle_name = _folder_name;

        bool _b_assetbundle = is_asset_bundle(_folder_name, _name);
        if (_b_assetbundle == true)
        {
            _load_info._name = get_name(_name);
            _load_info._b_assetbundle = true;
        }
        else
        {
            _load_info._name = _name;
            _load_info._b_assetbundle = false;
        }
        _lst_pool_load.Add(_load_info);
        
        return _load_info;
    }

    /// <summary>
    /// A cached bundle object completes the request at once, with no coroutine; otherwise the
    /// matching loader coroutine starts on this component.
    /// </summary>
    public void start_load_async_info(load_async_info p_val)
    {
        if (p_val._b_assetbundle == true)
        {
            UnityEngine.Object _obj = singleton.get_loaded_res(p_val._bundle_name, p_val._name);
            if (null != _obj)
            {
                if (p_val._callback != null)
                {
                    p_val._callback(_obj);
                }

                p_val._obj = _obj;
                p_val._callback = null;

                p_val._b_complete = true;
                return;
            }

            StartCoroutine(p_val.load_ab(p_val._bundle_name, p_val._name));
        }
        else
        {
            StartCoroutine(p_val.load_rs(p_val._name));
        }      
    }

    public void remove_load_async_info(load_async_info p_info)
    {
        _lst_pool_load.Remove(p_info);
    }

    /// <summary>
    /// An index above zero is required, so a leading '/' is kept: "a/b/c" gives "c", "/abc" stays
    /// "/abc", and a name without '/' is returned unchanged. A null name throws.
    /// </summary>
    public string get_name( string p_fullname )
    {
        string _p_fullname = p_fullname;
        // if this name has '/', delete all text to before strnig
        int _idx = _p_fullname.LastIndexOf('/');
        if (_idx > 0)
        {
            _p_fullname = _p_fullname.Substring(_idx + 1);
        }
        return _p_fullname;
    }

    /// <summary>
    /// Reads only the cache and never loads. Empty names are rejected here, while
    /// folder_search_load rejects only null.
    /// </summary>
    public UnityEngine.Object get_loaded_res(string p_bundle_name, string p_name)
    {
        UnityEngine.Object _obj = null;
        if (string.IsNullOrEmpty(p_bundle_name) || string.IsNullOrEmpty(p_name))
        {
            return null;
        }

        // first, find folder
        if (false == _www_dic_pool.ContainsKey(p_bundle_name))
        {
            return null;
        }

        pool_asset _bundle = _www_dic_pool[p_bundle_name];
        if (_bundle == null)
        {
            return null;
        }

        // second, check dictionary
        string sz_temp = get_name(p_name);

        if (_bundle._dic_obj.ContainsKey(sz_temp) == true) // dictionary key check
        {
            _obj = _bundle._dic_obj[sz_temp];
        }

        return _obj;
    }

	/// <summary>
	/// Removes just the cache entry. The asset object is not destroyed and the bundle stays loaded,
	/// so the next load takes it from the bundle again.
	/// </summary>
	public void unload(string _folder_name, string _name)
	{    
        if (_folder_name == null || _name == null)
        {
            return;
        }

        // first, find folder
        if (false == _www_dic_pool.ContainsKey(_folder_name))
        {
            return;
        }

        pool_asset _bundle = _www_dic_pool[_folder_name];
        if (_bundle == null)
        {
            return;
        }

        // second, check dictionary
        string sz_temp = get_name(_name);

        if (_bundle._dic_obj.ContainsKey(sz_temp) == false) // dictionary key check
        {
            return;
        }

        UnityEngine.Object _obj = _bundle._dic_obj[sz_temp];
        if (null != _obj)
        {
            _obj = null;
        }
        _bundle._dic_obj.Remove(sz_temp);
    }

    public void unload_all()
    {
    }
}
