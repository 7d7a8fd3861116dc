/*
 * Dispatches custom packets by id. A test packet has its fields read and logged, a start-load
 * packet hides the processing message and asks the loader for the scene of the given zone code,
 * and a load-complete packet records an acknowledgement for the sending peer. The singleton is
 * created on demand as a new GameObject if no instance has awoken yet.
 */
using UnityEngine;
using Lidgren.Network;
using qualalio;

public class mgr_msg_custom : MonoBehaviour
{
	/// <summary>
	/// Optional callback. apply_query_net invokes it only when it is set.
	/// </summary>
	public query_empty _query_net;
	//......................................................................................
	private static mgr_msg_custom m_singleton;
	
	/// <summary>
	/// The first access without an existing instance creates one, and its Awake stores it.
	/// </summary>
	public static mgr_msg_custom singleton
	{
		get
		{
			if ( m_singleton == null )
			{
				GameObject mg = new GameObject( "mgr_msg_custom", typeof( mgr_msg_custom ) );
				
				m_singleton = mg.GetComponent( typeof( mgr_msg_custom )) as mgr_msg_custom;
			}
			
			return m_singleton;
		}
	}
	
	void Awake()
	{
		m_singleton = this;
	}
	
	public void apply_query_net()
	{
		if( _query_net != null)
		{
			_query_net();
		}
	}

	// custom
	public void net_on_custom_packet(int _from_charid, eCustomPid _pid, NetIncomingMessage _im)
	{
        if (_pid == eCustomPid.MCPID_UU_TEST)                
        {
            // The reads must follow the sender's write order: byte, Int16, Int32, float, double,
            // string.
            byte unk0 = _im.ReadByte();
            short unk1 = _im.ReadInt16();
            int unk2 = _im.ReadInt32();
            float unk3 = _im.ReadFloat();
            double unk4 = _im.ReadDouble();
            string unk5 = _im.ReadString();

            Debug.Log(unk0.ToString());
            Debug.Log(unk1);
            Debug.Log(unk2);
            Debug.Log(unk3);
            Debug.Log(unk4);
            Debug.Log(unk5);
        }
        else if (_pid == eCustomPid.CPID_HC_START_LOAD)
        {
            // the host's start: the zone code to load
            net_hc_start_load(_im.ReadInt32());
        }
        else if (_pid == eCustomPid.CPID_CB_COMP_LOAD)
        {
            // a peer finished loading: its id
            mgr_obj.singleton.set_ack_value((int)eCustomPid.CPID_CB_COMP_LOAD, _im.ReadInt32(), true);
        }
	}

	/// <summary>
	/// The processing message is hidden and the callback run before the next scene is requested.
	/// </summary>
	public void net_hc_start_load( int p_zone_code)
	{
		mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
		
		apply_query_net();
		
		Debug.Log(string.Format("net_hc_start_load : {0}", p_zone_code));
		
		mgr_loader.singleton.request_next_scene( p_zone_code);
	}
}
