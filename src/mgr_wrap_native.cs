/*
 * Holds app state kept across scenes: the login record saved in PlayerPrefs, a profile image
 * download, and the list of web notices. The singleton is created on first access if none exists,
 * and Awake keeps it alive across scene loads and stops the screen from sleeping. request_notice
 * reads a remote XML list of notice sequence values and, on success, asks mgr_gui to open the
 * event panel; web_notice_info.get_url turns each sequence value into a page URL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class login_info
{
    public string _type = "guest";
    public string _id = string.Empty;
    public string _nickname = string.Empty;
    public string _profile_image_url = string.Empty;
    public string _hashed_talk_id = string.Empty;

    public int _first_login = 0;
    public int _method = 0;
    public int _message_blocked = 0;


  
    public Texture2D _dw_tx_event = null;
    public bool _b_complete = false;
    public bool _b_error = false;    
    /// <summary>
    /// Coroutine with no return value, so callers poll _b_complete and _b_error; with an empty URL
    /// it ends at once and both flags stay false.
    /// </summary>
    public IEnumerator _download()
    {
        if (string.IsNullOrEmpty(_profile_image_url))
        {
            yield break;
        }
        WWW www = new WWW(_profile_image_url);   
        yield return www;
        // An error leaves _dw_tx_event null, and a reply without a texture leaves _b_complete
        // false without setting _b_error.
        if (www.error != null)
        {
            _b_error = true;
        }
        if (!_b_error && www.texture != null)
        {   
            _dw_tx_event = www.texture;
            _b_complete = true;
       }
        www.Dispose();        
    }
}

public class web_notice_info
{
    public List<string> _lst_sequence = new List<string>();
    public string get_url(int p_idx)
    {
        // Indices past the end give an empty string instead of throwing; a valid entry fills the
        // {0} slot of the singleton's _url_format.
        if( _lst_sequence.Count <= p_idx )
        {
            return string.Empty;
        }

        return string.Format( mgr_wrap_native.singleton._url_format, _lst_sequence[ p_idx ] );
    }
}

public class mgr_wrap_native : MonoBehaviour
{
    public GameObject _prefab_webviewer;

    public string _url_notice_info = "http://203.0.113.10/operator/notice_info.xml";
    public string _url_format      = "http://203.0.113.10/operator/server/t_notice_preview.php?Seq={0}";
    public string _url_notice_lst   = "http://203.0.113.10/operator/server/t_notice_previewlist.php";
    public string _url_notice      = "http://www.naver.com";
    public string _str_user_info = "/{0}?fields=id,name,picture";
    public string _str_my_friend_info = "/me?fields=id, friends.limit(100).fields(name,id,picture)";
    private string _errorMessage;

    private static mgr_wrap_native m_singleton;

    public GameObject _ui_top_layer;

    public login_info _login = new login_info();


    public web_notice_info _notice_info;
    public int _next_notice = 0;

    
    public query_empty _qy_web_start;
    public query_empty _qy_web_close;
 
    public static mgr_wrap_native singleton
    {
        get
        {
            // Reading singleton before any instance exists creates a new GameObject with this
            // component, whose Awake then sets m_singleton as well.
            if (m_singleton == null)
            {
                GameObject obj = new GameObject("mgr_wrap_native", typeof(mgr_wrap_native));
                m_singleton = obj.GetComponent(typeof(mgr_wrap_native)) as mgr_wrap_native;
            }
            return m_singleton;
        }
    }

    void Awake()
    {
        m_singleton = this;

        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
        // Keeps the device display on while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {

    }

    public static void log(string p_string)
    {
    }

    public void terminate_app()
    {
    }

    public string get_unique_id()
    {
        return string.Empty;
    }

    void fb_api_callback(string response)
    {

        
    }

    public void set_friend_info( object p_obj_friend)
    {

    }

    public web_notice_info load_web_notice_info( string _xml_url )
    {
        try
        {
            FenteRio.xml_reader xml = new FenteRio.xml_reader();
            // Both a false load and an exception are logged and return null, so callers need only
            // a null check.
            if( false == xml.load( _xml_url ) )
            {
                Debug.LogError( "service_info.load(" + _xml_url + ") fail !!" );
                return null;
            }

            web_notice_info rlt = new web_notice_info();

            xml.read_lst_string( "sequence", ref rlt._lst_sequence );

            return rlt;
        }
        catch( System.Exception ext )
        {
            Debug.LogError( "service_info.load(" + _xml_url + ") fail !! " + ext.ToString() );
            
        }

        return null;
    }


    //! the notice list of _url_notice_info, shown page by page in the event panel
    public void request_notice()
    {
        // Replaced on each call; a failed load leaves it null, and the panel is opened only after
        // a successful load.
        _notice_info = load_web_notice_info( _url_notice_info );
        if( null == _notice_info )
        {
            return;
        }

        mgr_gui.singleton.request_panel_event();
    }

    

    public void show_next_notice()
    {
        if ( _notice_info == null )
        {
            return;
        }
    }


    public void OnApplicationPause( bool p_pause )
    {
    }

    public void load_login_info()
    {
        // Method codes 1 to 3 restore the saved id, 0 clears it, and any other stored value leaves
        // the current _id untouched.
        _login._first_login = PlayerPrefs.GetInt("_first_login", 0);
        _login._method = PlayerPrefs.GetInt("_method_login", 0);
        if (_login._method == 0)
        {
            _login._id = string.Empty;
        }
        else if (_login._method == 1)
        {
            _login._id = PlayerPrefs.GetString("_id_login", string.Empty);
        }
        else if (_login._method == 2)
        {
            _login._id = PlayerPrefs.GetString("_id_login", string.Empty);
        }
        else if (_login._method == 3)
        {
            _login._id = PlayerPrefs.GetString("_id_login", string.Empty);
        }

    }
    public void save_loing_info()
    {

        // The same three keys that load_login_info reads are written together; the id is saved
        // even for method 0, where loading ignores it.
        PlayerPrefs.SetInt("_first_login", _login._first_login);
        PlayerPrefs.SetInt("_method_login", _login._method);
        PlayerPrefs.SetString("_id_login", _login._id);

    }
}
