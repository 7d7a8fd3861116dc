/*
 * Connects the player to the game service through UM_GameServiceManager before the start button
 * appears. start() either skips, clearing the login id, or subscribes to the connect and
 * disconnect events and then finishes at once if already connected or calls Connect. A connect
 * copies the player id into mgr_wrap_native.singleton._login._id and closes the panel, while a
 * disconnect offers a retry or quitting the app. request_finish unsubscribes the static events,
 * and finish asks mgr_gui to show the start button.
 */
using UnityEngine;

public class ui_panel_game_service : ui_panel_base
{
    /// <summary>
    /// Last state seen by on_change_connection_state. on_ok_retry resets it to UNDEFINED, so the
    /// next reported state counts as a change.
    /// </summary>
    UM_ConnectionState _connection_state;

    public bool _b_skip                         = false;

    //---------------------------------------------------------------------------------------------------
    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

	public void set_depth(int p_depth)
	{
	}

    public void on_receive_server_status()
    {
        Debug.Log(" ################################## on_receive_server_status");
        // Receiving the server status alone closes the panel.
        request_finish();
    }

    public void set_text()
    {
    }

    void on_player_connected()
    {
        // The player id is copied only when the service reports a player. Without one, the
        // previous id is left as it was, but the panel still closes.
        if(null != SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player)
        {
            mgr_wrap_native.singleton._login._id = SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player.PlayerId;
        }

        request_finish();
    }

    void on_player_disconnected()
    {        
        string msg = "Connection Fail !";
        msg += ", Retry to connect Game Service ?";

        // The message box calls back "on_ok_retry" or "on_cancel_retry" by name on this
        // gameObject, so those method names must stay as they are.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok_cancel, gameObject, "on_ok_retry", "on_cancel_retry");
    }

    void on_ok_retry()
    {
        _connection_state = UM_ConnectionState.UNDEFINED;

        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    void on_cancel_retry()
    {
        // Declining the retry quits the application.
        Application.Quit();
    }

    void on_change_connection_state(UM_ConnectionState p_state)
    {
        // Only a state different from the last one is recorded. Repeated reports of the same state
        // are ignored.
        if(_connection_state != p_state)
        {
            _connection_state = p_state;

            if(_connection_state == UM_ConnectionState.UNDEFINED)
            {

            }
        }
    }
        
    #region Override Method
    
    //---------------------------------------------------------------------------------------------------
    public override void start_panel()
	{       
        start();
    }

    //---------------------------------------------------------------------------------------------------
    public override void start()
	{
        // base.start runs before any connection work, including on the skip path.
        base.start();

        if(_b_skip == true)
        {
            // The skip path clears the id and finishes without subscribing to any event. The later
            // removals in request_finish are then no-ops, as removing an absent handler does
            // nothing in C#.
            mgr_wrap_native.singleton._login._id = string.Empty;
            on_player_connected();
            return;
        }

        // Handlers are attached before checking the state or calling Connect, so a connect event
        // raised during Connect is caught.
        UM_GameServiceManager.OnPlayerConnected += on_player_connected;
        UM_GameServiceManager.OnPlayerDisconnected += on_player_disconnected;

        // If the service is already connected, the panel finishes right away. on_player_connected
        // then reaches request_finish, which detaches the handlers just added.
        if(SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            on_player_connected();
        }
        else
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
        }
    }

    //---------------------------------------------------------------------------------------------------
    public override void request_finish()
	{
        // These are static events, so the handlers must be removed here. Otherwise they stay
        // attached after the panel is gone.
        UM_GameServiceManager.OnPlayerConnected -= on_player_connected;
        UM_GameServiceManager.OnPlayerDisconnected -= on_player_disconnected;

        base.request_finish();
    }

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
    {        
        finish();
    }

    public override void finish()
    {
        mgr_gui.singleton.request_show_btn_start();

        base.finish();
    }

    public override string type()
    {
        // Returns the same fixed name as the static type_name, so both instance and static lookups
        // give the same string.
        return ui_panel_game_service.type_name();
    }

    public static new string type_name()
    {
        return "ui_panel_game_service";
    }
    #endregion
//---------------------------------------------------------------------------------------------------
}
