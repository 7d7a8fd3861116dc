/*
 * Wraps the game's network requests in a lazily created Unity singleton whose methods mostly
 * forward to mgr_network.singleton.network, many of them first checking is_gs_connected and
 * returning quietly when the game server is not connected. Position updates are not sent at once.
 * add_delay_packet keeps only the latest one per character id in a dictionary, using objects from
 * a fixed pool, and a coroutine started in Start flushes and empties that dictionary every
 * wait_second seconds. A static lock flag, raised during the flush, makes queue edits return
 * without effect. Several requests build an st_pc from the self control held by mgr_obj, and the
 * dungeon host and client methods write a short packet id followed by an int and hand it to
 * rsend_to_all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;
using qualalio;
using System;


/// <summary>
/// Plain data holder that groups a peer's connection, its endpoint, its character id and its st_pc
/// and st_peer records; nothing in this class reads or writes it.
/// </summary>
public class peer
{
	public NetConnection 		_to_peer_connection;
	public System.Net.IPEndPoint	_peer_connecting_ep;
	public int	 				_char_id;
	public	st_pc				_st_pc;
	public st_peer				_st_peer;
}

/// <summary>
/// Kept in the scene as a MonoBehaviour so it can run the flush coroutine; reach it through the
/// singleton property rather than creating it by hand.
/// </summary>
public class mgr_wrap_net : MonoBehaviour 
{
		
		/// <summary>
		/// Loop condition of net_coroutine, checked once per tick; setting it false ends the
		/// coroutine after its current wait, and setting it true again does not restart it.
		/// </summary>
		public bool	is_loop = true;

		/// <summary>
		/// Seconds between two flushes of the delayed position queue; with the default 0.2, queued
		/// updates go out about five times a second.
		/// </summary>
		public float wait_second = 0.2f;
		public int m_npc_code = 1;
		/// <summary>
		/// Size of the delay_packet pool built in Awake; changing it after Awake has no effect on
		/// the array already created.
		/// </summary>
		public int m_count_dpacket = 30;

		/// <summary>
		/// Preallocated packet objects handed out in order by get_dpacket_from_pool and reused
		/// after every flush.
		/// </summary>
		public delay_packet[]	m_pool_dpacket;

		/// <summary>
		/// Static, so it is shared by every instance. It is true while send_delay_packet walks
		/// _dic_packet, and add_delay_packet and clear_delay_packet_by_id return early while it is
		/// set, because changing a Dictionary during foreach throws InvalidOperationException.
		/// </summary>
		static bool m_b_lock;

		// custom mgr
		static 	mgr_wrap_net m_singleton = null;
		/// <summary>
		/// Returns the live instance. If none exists yet, it creates a GameObject named
		/// mgr_wrap_net carrying this component.
		/// </summary>
		public static mgr_wrap_net singleton
		{
			get{
				if(m_singleton == null)
				{
					// Adding the component through the GameObject constructor runs Awake at once,
					// and Awake already assigns m_singleton; the GetComponent on the next line
					// reassigns the same object.
					GameObject	t_obj = new GameObject("mgr_wrap_net" , typeof(mgr_wrap_net));
					m_singleton = t_obj.GetComponent(typeof(mgr_wrap_net)) as mgr_wrap_net;
				}
				return m_singleton;
			}
		}
		/// <summary>
		/// Index of the next free pool slot. It is reset to 0 only together with clearing
		/// _dic_packet, so a reset never hands out an object that is still queued.
		/// </summary>
		int		_use_pool;

		/// <summary>
		/// Pending position packet per character id. Because the key is the id, a character has at
		/// most one entry and only its most recent position is sent.
		/// </summary>
		Dictionary<int,delay_packet> _dic_packet;
		/// <summary>
		/// Sync records keyed by object id; read by get_net_sync_info_by_id and emptied by
		/// clear_net_sync_info.
		/// </summary>
		Dictionary<int,net_sync_info> _dic_net_sync_info;

		/// <summary>
		/// Sets up the singleton, both dictionaries and the packet pool before Start runs, so the
		/// coroutine and the queue methods never see null collections.
		/// </summary>
		void Awake()
		{
			m_singleton = this;

			_dic_packet = new Dictionary<int, delay_packet>();
			_dic_net_sync_info = new Dictionary<int, net_sync_info>();

			// The pool size is fixed here from m_count_dpacket, for example 30 objects with the
			// default value.
			m_pool_dpacket = new delay_packet[m_count_dpacket];		

			for(int i=0;i<m_count_dpacket;i++)
			{
				m_pool_dpacket[i] = new delay_packet();
			}

		}

	void Start () 
		{
			start_network();
		}

	void Update () 
		{
		}

		/// <summary>
		/// Runs for the lifetime of the component, flushing the queue first and then waiting; the
		/// first flush therefore happens right after Start.
		/// </summary>
		IEnumerator net_coroutine()
		{
			while(is_loop)
			{
				send_delay_packet();		
				yield return new WaitForSeconds(wait_second);
			}
		}

		void start_network()
		{
			StartCoroutine(net_coroutine());
		}					
		/// <summary>
		/// Marks every pool slot as free again; call it only after the packets handed out have been
		/// dropped from _dic_packet.
		/// </summary>
		public	void	clear_pool_count()
		{
			_use_pool = 0;
		}
		/// <summary>
		/// Returns pool objects round-robin without checking whether a slot is still in use. With
		/// 30 slots, the 31st call since the last reset logs the counter value 30, resets it and
		/// returns slot 0 again.
		/// </summary>
		public	delay_packet	get_dpacket_from_pool()
		{
			if(_use_pool >= m_pool_dpacket.Length )
			{
				Debug.Log("get_dpacket_from_pool : " +_use_pool);
				_use_pool = 0;
			}

			int	t_index = _use_pool;

			// The counter moves before the return, so the next call gets the following slot; it
			// never returns null while the pool has at least one element.
			_use_pool++;

			return m_pool_dpacket[t_index];
		}
		//
		public void add_delay_packet(eCustomPid p_e_pid ,int p_charid , Vector3 p_pos , Vector3 p_dir)
		{

				// Queues one position packet per character. While a flush holds the lock, the
				// update is dropped rather than deferred.
				if( m_b_lock == true)
				{

					return;
				}
			delay_packet	 _packet = null;
			// A character already queued gets its existing packet overwritten in place, so
			// repeated calls within one tick use only one pool slot. For example, three moves of
			// id 7 before a flush leave one entry with the third position.
			if(	_dic_packet.ContainsKey(p_charid) == true)
				{
					_packet = _dic_packet[p_charid];
					_packet._e_pid	= p_e_pid;
					_packet._char_id = p_charid;
					_packet._pos = p_pos;
					_packet._dir = p_dir;
					return;
				}
			else
				{
					// Only a character without an entry takes a new pool object; the id and
					// vectors are copied onto it below before it is stored.
					_packet 	= get_dpacket_from_pool();

				}
			if( _packet == null)
				{
					Debug.Log("add_delay_packet  null == _packet");
					return;
				}

					

				_packet._e_pid	= p_e_pid;
				_packet._char_id = p_charid;
				_packet._pos = p_pos;
				_packet._dir = p_dir;


                // dictionaries don't allow duplications
				
				_dic_packet[p_charid] = _packet;


		}

		/// <summary>
		/// Drops a character's pending position update so it is not sent on the next flush. It
		/// returns without effect during a flush and when the id is not queued.
		/// </summary>
		public	void	clear_delay_packet_by_id(int p_char_id)
		{
			if( m_b_lock == true)
			{

				return;
			}

			if( _dic_packet.ContainsKey(p_char_id) == true)
			{
				_dic_packet.Remove(p_char_id);
			}

		}

        // list의 모든 element를 전송한 뒤 전부 삭제
        // ====================================================================
        public void    send_delay_packet()
        {
            // The lock is raised before the connection check and lowered after the dictionary has
            // been emptied.
            m_b_lock = true;

            // With no game-server connection, queued updates are discarded rather than kept for
            // later, and the pool is reset with them.
            if (mgr_network.singleton.network.is_gs_connected() == false)
            {
                _dic_packet.Clear();
                clear_pool_count();
                return;
            }

            

            // Each queued packet is passed to send_uu_about_pos with its stored pid, id, position
            // and direction; the order follows the dictionary's enumeration.
            foreach (KeyValuePair<int, delay_packet> p in _dic_packet)
            {
                delay_packet t_packet = p.Value;

              send_uu_about_pos(t_packet._e_pid, t_packet._char_id , t_packet._pos , t_packet._dir);

            }

            // Emptying the dictionary before resetting the pool counter keeps the rule that no
            // free slot is still referenced by a queued entry.
            _dic_packet.Clear();

            clear_pool_count();

            m_b_lock = false;


        }

        // REQ
        public void send_skill_use(int p_charid, int p_skillcode, st_vec p_st_pos, st_vec p_st_dir)
        {


			// Without a connection, the whole position queue is emptied, not only this character's
			// entry, and the skill request is not sent.
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				return;
			}

                // Removes this character's queued position so the next flush does not send it
                // after the skill request has gone out.
                clear_delay_packet_by_id(p_charid);



			mgr_network.singleton.network.send_skill_use(p_charid , p_skillcode , p_st_pos , p_st_dir);

        }


		public  void    send_damage_change( int p_char_id, int p_damage)
		{


			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}


			mgr_network.singleton.network.send_damage_change(p_char_id, p_damage);

		}

			public void send_create_npc(Transform p_tf_start , int p_res)
           {
        }
        /// <summary>
        /// Sends a zone creation request with the local player described as an st_pc; it returns
        /// without sending when disconnected or when mgr_obj has no self control.
        /// </summary>
        public void send_create_zone(int p_worldcode ,int p_zonecode , string p_title, string p_account_name, string p_password, int p_max_party_count,
            e_zone_mode p_mode)
        {

			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}


			obj_control	t_ctrl = mgr_obj.singleton.get_self_control();

			if( t_ctrl == null)
			{
				return;
			}

			// The st_pc carries the self control's network id, the nickname from its user record
			// and its serialized data from get_data.
			st_pc	t_pc = new st_pc();

			t_pc._charid = t_ctrl._net_id;
			t_pc._name = t_ctrl._sto_user._nickname;
			t_pc._data = t_ctrl.get_data();

			mgr_network.singleton.network.send_create_zone(p_worldcode , p_zonecode ,
				p_title,  p_account_name,
				 p_password, t_pc , p_max_party_count, p_mode);

        }
        public void send_zone_list_req(int p_world, int p_page)
        {
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}



			mgr_network.singleton.network.send_zone_list_req(p_world , p_page);

        }
        /// <summary>
        /// Joins a zone as the local player. Note that the network call takes the host account name
        /// before the password, the reverse of this method's parameter order.
        /// </summary>
        public void send_zone_join(int p_zone_id, string p_password , string _host_acount_name)
        {
           
			// When disconnected, it does not send but builds a join reply itself and passes it
			// straight to mgr_network's OnMPID_GU_ZONE_JOIN_REP handler, so the join flow
			// continues locally.
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				Debug.Log("send_zone_join");

				// The built reply uses char id 0, the given zone id, host char id 100, no battle
				// and e_zone_mode.e_invalid, and is passed to the handler with 0 as the first
				// argument.
				MPT_GU_ZONE_JOIN_REP		t_packet = new MPT_GU_ZONE_JOIN_REP();

				t_packet._charid = 0;
				t_packet._zone_id = p_zone_id;
				t_packet._host_charid = 100;
				t_packet._b_battle = false;
				t_packet._e_zone_mode = e_zone_mode.e_invalid;
				mgr_network.singleton.OnMPID_GU_ZONE_JOIN_REP(0,t_packet);

				return;
			}

			// On a live connection, the local player is described the same way as in
			// send_create_zone, and the method returns without sending if there is no self
			// control.
			obj_control	t_ctrl = mgr_obj.singleton.get_self_control();

			if( t_ctrl == null)
			{
				return;
			}

			st_pc	t_pc = new st_pc();

			t_pc._charid = t_ctrl._net_id;
			t_pc._name = t_ctrl._sto_user._nickname;
			t_pc._data = t_ctrl.get_data();

			mgr_network.singleton.network.send_zone_join(p_zone_id, _host_acount_name,p_password, t_pc );
        }
        /// <summary>
        /// Forwards without a connection check, unlike most requests in this class.
        /// </summary>
        public void send_ready_req(int p_char_id, bool _b_ready_button_active)
        {
			mgr_network.singleton.network.send_ready_req(p_char_id, _b_ready_button_active);
        }
        /// <summary>
        /// Forwards without a connection check.
        /// </summary>
        public void send_start_req(int p_zone_id)
        {
			mgr_network.singleton.network.send_start_req(p_zone_id);
        }
		public	void send_battle_enter_req(int p_zone_index)
			{

				Debug.Log("send_zone_enter ");

			if( mgr_network.singleton.network.is_gs_connected() == false)
			{

				return;
			}
				// This st_pc is filled with only the network id and nickname; unlike the zone
				// create and join requests, _data is left unset.
				obj_control	t_ctrl = mgr_obj.singleton.get_self_control();



					st_pc	t_pc = new st_pc();


					t_pc._charid = t_ctrl._net_id;
					t_pc._name = t_ctrl._sto_user._nickname;

						mgr_network.singleton.network.send_battle_enter_req(p_zone_index , t_pc);

			}
		public void send_zone_exit(int p_charid)
			{

			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}
				Debug.Log("send_zone_exit " + p_charid);

					mgr_network.singleton.network.send_zone_exit(p_charid);

        }

        /// <summary>
        /// When disconnected or when mgr_gui's m_multi_play is false, the action is applied locally
        /// by calling the notify handler directly with the code cast to eCharActType. Otherwise
        /// this method does nothing.
        /// </summary>
        public void send_char_act(int p_charid, int p_act_code, int p_hitter)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false || mgr_gui.singleton.m_multi_play == false)
			{
				mgr_network.singleton.OnMPID_GU_CHAR_ACT_NOTIFY(p_charid, (eCharActType)p_act_code, p_hitter);
				return;
			}
        }

        public void send_char_delete_req(  int p_slot  , int p_charid)
        {
			
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}

			mgr_network.singleton.network.send_char_delete_req(p_slot ,p_charid);
			
		}

		public  void send_user_update_req_without_self()
        {
		}

		/// <summary>
		/// Sends the self user's update with index 0. The gold and coin values come from
		/// mgr_msg_process's _self_user.
		/// </summary>
		public	void send_user_update_req()
		{
			st_update_user_status	t_st = new st_update_user_status();

			t_st._gold = mgr_msg_process.singleton._self_user._gold;
			t_st._coin = mgr_msg_process.singleton._self_user._coin;

			// Gold and coin are the self user's, as the lobby gave them. The payload is the
			// serialized message-process data.
			byte[]	t_ar_byte = mgr_msg_process.singleton.get_data();

						
			mgr_network.singleton.network.send_user_update_req(t_st , 0 , t_ar_byte);
		}

		public void send_user_update_req(int index)
			{
			}
		/// <summary>
		/// Sends the self control's serialized data with index 0 and null for the second argument,
		/// and returns without sending if there is no self control.
		/// </summary>
		public void send_char_update_req()
        {
			obj_control	t_ctrl = mgr_obj.singleton.get_self_control();

			if( null == t_ctrl)
			{
				return;
			}

			byte[]	t_ar_byte = t_ctrl.get_data();

			mgr_network.singleton.network.send_char_update_req(t_ctrl._net_id , null , 0 , t_ar_byte);
        }

		public  void send_char_update_status()
		{

		}
		/// <summary>
		/// Same as the overload without parameters but with a caller-chosen index, and it has no
		/// null check on the self control.
		/// </summary>
		public	void send_char_update_req(int p_index)
		{
			obj_control	t_ctrl = mgr_obj.singleton.get_self_control();
			byte[]	t_ar_byte = t_ctrl.get_data();
			mgr_network.singleton.network.send_char_update_req(t_ctrl._net_id , null , p_index , t_ar_byte);

		}
        public void send_char_update_req_all()
        {
        }

		/// <summary>
		/// Asks for the lobby community count when connected; otherwise the request is dropped.
		/// </summary>
		public	void send_lobby_community_count_req()
		{
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}


			mgr_network.singleton.network.send_lobby_community_count_req();
		}

		public	void send_battle_invite_req(List<int>		_invite_userid_list)
		{
		}

		public	void send_gs_change_req(short _change_gscode)
		{
		}

		public	void send_mail_attach_recv_req(int	_mail_id)
		{
		}
        public  void send_mail_list_req(bool _b_recv_mail_box	, short _page )
		{
		}
        public  void send_mail_open_req(int p_mail_id)
		{
		}
        public  void send_mail_send_req(send_mail p_send_mail )
		{
		}
		public  void send_mail_delete_req(List<int>		_mail_id_list)
		{
		}
		
        public  void send_recommend_buddy_list_req(int _charid  )
		{
		}

        public  void send_buddy_list_req(int	p_charid , short _page               )
		{
		}
        public    void send_buddy_invite_list_req(int _charid   , short _page               )
		{
		}
        public    void send_buddy_invite_recv_list_req(int _charid  , short _page               )
		{
		}

        public      void send_buddy_accept_req(List<int>       _userid_list            , List<string> _account_name_list          )
		{
		}
        public      void send_buddy_reject_req(List<int>     _userid_list              , List<string> _account_name_list          )
		{
		}
        public      void send_buddy_invite_cancel_req(List<int>     _userid_list            , List<string> _account_name_list          )
		{
		}
        public      void send_buddy_delete_req(List<int>     _userid_list       , List<string> _account_name_list          )
		{
		}
        public      void send_buddy_invite_req(List<int>     _userid_list     , List<string> _account_name_list          )
		{
		}

        public      void send_buddy_find_req(string _account_name     )
		{
		}

        public      void send_buddy_detail_req(int _target_userid )
		{
		}

//SYNC

		void		add_net_sync_info(int p_obj_id ,net_sync_info	p_sync	)
		{
		}
				

		/// <summary>
		/// Returns false for every id.
		/// </summary>
		bool		is_exist_net_sync_info(int p_obj_id)
		{		
			return false;
		}

		/// <summary>
		/// Returns null for an id with no entry, so callers must check the result before use.
		/// </summary>
		net_sync_info	get_net_sync_info_by_id(int p_obj_id)
		{
			if(_dic_net_sync_info.ContainsKey(p_obj_id) == false)
			{
				return null;
			}

			return _dic_net_sync_info[p_obj_id];
		}

		void		clear_net_sync_info()
		{
			_dic_net_sync_info.Clear();
		}

		void 		send_all_net_sync_info()
		{

		}


		// UDP Unrelible
		//--------------------------------------------------------------------
		// 동기화
		//--------------------------------------------------------------------
		public		void	send_uu_sync_pos(obj_container p_container, Transform p_tf)
		{
		}

		public		void	send_uu_rep_sync_to_obj(int p_obj_id )
		{
		}


		public		void	send_uu_req_sync_to_obj (int p_obj_id)
		{
		}

		public		void 	send_uu_stage_end()
		{
		}

		public		void	send_uu_stage_next(int p_next)
		{
		}

		public		void	send_uu_sync_condi_create( int p_idx , int p_count)
		{
		}

		public		void	send_uu_sync_damage( obj_container p_container,	int p_skill_index , Transform p_tf , int p_type , bool p_critical , float p_damage , int	p_hitter)
		{
		}

		//
		public		void	send_uu_create_item(	int	p_code ,	int		idx_item,	Vector3 p_pos , Vector3 p_dir , int p_owner_obj_id)
		{
		}
		public		void	send_uu_create_item_gold(	int	p_code , ulong p_gold , Vector3	p_pos , Vector3 p_dir , int	p_owner_obj_id)
		{
		}
		public		void	send_uu_destroy_item(	int	p_code)
		{
		}
		//
		public		void	send_uu_skill_use(int	p_charid , int	p_skillcode , int	p_combo , Vector3	p_pos , Vector3 p_dir)
		{
		}
		//
		public	void 	send_uu_about_pos(eCustomPid p_e_pid,int p_charid , Vector3 p_pos , Vector3 p_dir)
		{
		}

		public		void 	send_uu_create_buff( obj_container   p_container,int p_idx_buff , int p_hitter)
		{
		}

		// 로그인
		public  void send_auth_req(string p_account_name, string p_account_pwd)
        {
			mgr_network.singleton.network.send_auth_req_(p_account_name, p_account_pwd);
        }

        /// <summary>
        /// Forwards the slot and property object when connected, and otherwise only logs.
        /// </summary>
        public void send_create_new_char(int _slot_index, obj_property _prop)
        {
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				Debug.Log("send_create_new_char :  es_connnected false  ");
				return;
			}


			mgr_network.singleton.network.send_create_new_char(_slot_index ,_prop);
        }

		/// <summary>
		/// Builds the new-character packet here instead of in the network layer: it creates an
		/// outgoing message for MPID_UG_CREATE_NEW_CHAR_REQ, serializes the packet into it and
		/// hands both the slot and the message on. It has no connection check.
		/// </summary>
		public	void	send_create_control(int _slot_index  )
		{
					NetOutgoingMessage		t_out_strm = mgr_network.singleton.network.create_msg(eMobilePid.MPID_UG_CREATE_NEW_CHAR_REQ);

					MPT_UG_CREATE_NEW_CHAR_REQ		t_packet = new MPT_UG_CREATE_NEW_CHAR_REQ();

					t_packet._slot_index = _slot_index;

					t_packet._st_char_data = new st_char_data();


                    // Starting status: class 0, exp 0, hp 0, mp 0 and level 1; the three data
                    // blobs are left null.
                    t_packet._st_char_data._char_status._class	= 0;
					t_packet._st_char_data._char_status._exp		= 0;
					t_packet._st_char_data._char_status._hp		= 0;
					t_packet._st_char_data._char_status._lv		= 1;
					t_packet._st_char_data._char_status._mp		= 0;
					t_packet._st_char_data._data0 = null;
					t_packet._st_char_data._data1 = null;
					t_packet._st_char_data._data2 = null;


					// The packet must be written into t_out_strm before the send below, because
					// only the stream, not the packet object, is passed on.
					t_packet.write(t_out_strm);

					mgr_network.singleton.network.send_create_control(_slot_index  , t_out_strm);					
		}
		public	void	send_load_char_req(int p_charid  )
		{
			mgr_network.singleton.network.send_load_char_req(p_charid);
		}		

		/// <summary>
		/// Returns true for every id and leaves p_container unchanged.
		/// </summary>
		public	bool	is_accept_packet(int p_obj_id , ref obj_container p_container)
		{
			return true;
		}
		/// <summary>
		/// Returns true for every id and leaves p_container unchanged.
		/// </summary>
		public	bool	is_accept_packet_state(int p_obj_id , ref obj_container p_container)
		{
			return true;
		}
		public		void 	send_trap_ready(  int p_charid , Vector3 p_pos , Vector3 p_dir)
		{
		}
		public		void 	send_trap_loop(  int p_charid , Vector3 p_pos , Vector3 p_dir)
		{
		}
		public		void	send_trap_loop_move(  int p_charid , Vector3 p_pos , Vector3 p_dir)
		{
		}
		public		void 	send_trap_action(  int p_charid  , int p_skillcode , int p_combo , Vector3 p_pos , Vector3 p_dir)
		{
		}
		public		void	send_block(  int p_charid , int p_skillcode , int p_combo , Vector3 p_pos , Vector3 p_dir)
		{
		}
		public		void	send_evasion(  int p_charid , int p_skillcode , int p_combo , Vector3 p_pos , Vector3 p_dir)
		{
		}

		//랭킹
		public	void	send_pvp_total_rank_arround_req(   int _charid , byte _elem_count)
		{
			mgr_network.singleton.network.send_pvp_total_rank_arround_req( _charid	 ,	_elem_count);			
		}
		public	void	send_pvp_total_rank_range_req(   int _begin_index , byte _elem_count)
		{
			mgr_network.singleton.network.send_pvp_total_rank_range_req( _begin_index	 ,	_elem_count);			
		}
		public	void	send_pvp_buddy_rank_arround_req(   int _charid,byte _elem_count)
		{
			mgr_network.singleton.network.send_pvp_buddy_rank_arround_req(  _charid	 ,	_elem_count);				
		}
		public	void	send_pvp_buddy_rank_range_req(   int _begin_index,byte _elem_count)
		{
			mgr_network.singleton.network.send_pvp_buddy_rank_range_req(  _begin_index	 ,	_elem_count);			
		}

		/// <summary>
		/// Logs the char id and result before forwarding, with no connection check.
		/// </summary>
		public	void	send_pvp_result_notify( int _charid , bool _b_win)
		{
			Debug.Log("send_pvp_result_notify : char id : " + _charid + " , " + _b_win);
			
			mgr_network.singleton.network.send_pvp_result_notify(  _charid	,	 _b_win);					
		}
		public	void	send_pvp_rank_info_req( int _charid)
		{
			mgr_network.singleton.network.send_pvp_rank_info_req(  _charid);		
		}
		//자동 매칭
		public	void send_matched_pvp_zone_join_req()
		{
		}
        // log
        public void send_log_shop(int _charid, shop_log p_log)
        {
			// Each log sender follows the same pattern: when disconnected, it also empties the
			// delayed position queue (without resetting the pool counter) and drops the log;
			// otherwise it forwards the log as is.
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_shop(_charid, p_log);
        }

		public void send_log_shop(int _charid, List<game_log> p_log_list)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_shop(_charid, p_log_list);
        }

        public void send_log_cash_item(int _charid, cash_item_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
        	{
	            _dic_packet.Clear();
    	        
        	    return;
        	}
            mgr_network.singleton.network.send_log_cash_item(_charid, p_log);

        }

        public void send_log_consume_item(int _charid, item_consume_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_consume_item(_charid, p_log);
		}

        public void send_log_item_equip(int _charid, item_equip_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_item_equip(_charid, p_log);
		}

        public void send_log_strength(int _charid, strength_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_strength(_charid, p_log);
		}

        public void send_log_stamina(int _charid, stamina_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_stamina(_charid, p_log);
		}

        public void send_log_dungeon(int _charid, dungeon_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_dungeon(_charid, p_log);
		}

        public void send_log_skill(int _charid, skill_log p_log)
        {
            if (mgr_network.singleton.network.is_gs_connected() == false)
            {
                _dic_packet.Clear();
                
                return;
            }
            mgr_network.singleton.network.send_log_skill(_charid, p_log);
        }

        public void send_log_quest(int _charid, quest_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_quest(_charid, p_log);
		}

        public void send_log_level_up(int _charid, level_up_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_level_up(_charid, p_log);
		}

		public void send_log_cash_shop(int _charid, cash_shop_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_log_cash_shop(_charid, p_log);
		}

        public void send_wave_log(int _charid, wave_log p_log)
        {
			if (mgr_network.singleton.network.is_gs_connected() == false)
			{
				_dic_packet.Clear();
				
				return;
			}
			mgr_network.singleton.network.send_wave_log(_charid, p_log);
        }

		//-----------------------------------------------------------------
		// 닉네임 등록
		//-----------------------------------------------------------------
		public		void 	send_nickname_register_req(string _nickname)
		{

			// On the web server type, registration goes through connect_web with the native login
			// id and the nickname, and the game-server path below is never reached.
			if(mgr_network.singleton._server_type == e_server_type._e_web)
				{	
						mgr_network.singleton.connect_web(mgr_wrap_native.singleton._login._id , _nickname);
					
						return;
				}

			// On other server types, the nickname is sent only when the game server is connected.
			if( mgr_network.singleton.network.is_gs_connected() == false)
			{
				return;
			}
			mgr_network.singleton.network.send_nickname_register_req(_nickname);

		}


		/// <summary>
		/// Calls End on the network object.
		/// </summary>
		public	void	end()
		{				
			mgr_network.singleton.network.End();
			
		}	
		//----------------------------------------------------------------------
		// 재연결을 시도하고 있는 상태에서 전송 가능한 상태로 돌려놓는다.
		//----------------------------------------------------------------------
		public		void	recovery_connect_gs()
			{

					// Forwards to the network layer's recovery_connect_gs; the heading above
					// describes the intent.
					mgr_network.singleton.network.recovery_connect_gs();
			}

		public	void	reconnect_gs_ok_cancel()
		{
		}
		//------------------------------------------------------------------------
		// 재연결 시도 ==> 연결 초기화
		//------------------------------------------------------------------------
		public	void	reconnect_gs()
		{

					// Resets the connection first, then shows the e_reconnect_ing message with the
					// msg_connect_server string index and no callbacks.
					mgr_network.singleton.network.reconnect_gs();
					mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_reconnect_ing, "msg_connect_server" , e_ui_msg._e_none, null, null ,null);	

		}



		/// <summary>
		/// Forwards the list without a connection check, as do the stamina, wave and history
		/// requests below.
		/// </summary>
		public	void	send_kakao_user_list_req(List<string> _kakao_id_list)
		{
			mgr_network.singleton.network.send_kakao_user_list_req(_kakao_id_list);
		}
		public		void	send_kakao_msg_send_histroy_record_req(string _to_kakao_id ,	e_kakao_msg_type _e_kakao_msg_type)
		{
			mgr_network.singleton.network.send_kakao_msg_send_histroy_record_req(_to_kakao_id  , _e_kakao_msg_type);
		}
		public void	send_kakao_msg_send_histroy_status_req()
		{
			mgr_network.singleton.network.send_kakao_msg_send_histroy_status_req();
		}

		public	void	send_stamina_gift_req(int _to_user_id, int _present_stamina)
		{
			mgr_network.singleton.network.send_stamina_gift_req( _to_user_id,  _present_stamina);
		}
		public		void	send_stamina_recv_btn_active(bool _b_active)
		{
			mgr_network.singleton.network.send_stamina_recv_btn_active( _b_active);

		}
			public	void	send_stamina_use_req(e_stamina_consume  _e_stamina_consume)
			{
				mgr_network.singleton.network.send_stamina_use_req( _e_stamina_consume);
			}

			public		void	send_wave_rank_info_req(int _charid)
			{
				mgr_network.singleton.network.send_wave_rank_info_req(_charid);
			}
			public void	send_wave_result_notify( int _charid , int _acqu_wave_point)
			{
				mgr_network.singleton.network.send_wave_result_notify(_charid , _acqu_wave_point);
			}

		public	void	send_stamina_buy_req(int _buy_stamina)
		{
			mgr_network.singleton.network.send_stamina_buy_req(_buy_stamina);
		}


		/// <summary>
		/// Like the account and reward requests below, this one is sent only when the game server
		/// is connected.
		/// </summary>
		public	void	send_char_slot_open_req(byte _slot_index)
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}

				mgr_network.singleton.network.send_char_slot_open_req(_slot_index);
			}

		public	void	send_review_reward_req()
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}
					
					mgr_network.singleton.network.send_review_reward_req();
			}

		public	void	send_coupon_reward_req(string _coupon_id)
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{	
						return;
					}

					mgr_network.singleton.network.send_coupon_reward_req(_coupon_id);
			}

		public	void	send_add_stamina_req(int _add_stamina)
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}

					mgr_network.singleton.network.send_add_stamina_req(_add_stamina);
			}

		public	void	send_delete_account()
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}

					mgr_network.singleton.network.send_delete_account();
			}

		public	void	send_recovery_account()
			{
				if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}

					mgr_network.singleton.network.send_recovery_account();
			}

		public		void	send_cashtem_value_req(  e_gmoney_type _e_cashtem_type  , int _push_index  )
			{
			}
		/// <summary>
		/// Forwards without a connection check.
		/// </summary>
		public		void	send_os_record_req(  string   _device_id,    byte    _os_type            )
			{
				mgr_network.singleton.network.send_os_record_req(_device_id, _os_type);
			}
		public		void	send_pvp_team_select_req(  byte    _team_index     )
			{
			}

		public		void	send_quest_reward_value_req(  int   _quest_code              )
			{
			}

		public		void	send_matched_zone_join_req(int  _world_code , st_pc   _st_pc )
			{
			}

		public		void	send_shop_value_req(
                e_shop_table                     _e_shop_table         ,
    e_shop_act                       _e_shop_act           ,
    byte                             _current_char_level   ,
    List<shop_trade_basis>            _shop_trade_basis_list                 )
			{
			}

		public 		void 	send_log_cheat( int _charid ,cheat_log   p_log  )
			{
			}

		public			void	send_uu_regen(obj_container p_container , int p_tf )
			{
			}

		// 던전 초기구성
		public		void	send_uu_dh_hc_start_load(int p_zone_code)
			{
        // Sending stops silently when disconnected and, on the next check, when the local player
        // is not the host.
        if (mgr_network.singleton.network.is_gs_connected() == false)
        {

            return;
        }

        // 호스트가 아니면 송신하면 안됨
        if (mgr_obj.singleton.is_self_host() == false)
            return;

        // The host runs the start-load step locally through mgr_msg_custom before broadcasting it,
        // so it does not depend on receiving its own message.
        mgr_msg_custom.singleton.net_hc_start_load(p_zone_code);

        NetOutgoingMessage t_out_strm = mgr_network.singleton.network.create_ostrm();

        // Message layout is a short packet id followed by the int zone code; receivers must read
        // in the same order and with the same widths.
        t_out_strm.Write((short)eCustomPid.CPID_HC_START_LOAD);
        t_out_strm.Write(p_zone_code);

        
        // The same stream goes to every peer through rsend_to_all.
        mgr_network.singleton.network.rsend_to_all(t_out_strm);
			}

		//---------------------------------
		// 게임초기화 완료
		//---------------------------------
		// 마스터에게 로드완료 했다고 알림
		public		void	send_uu_dh_cb_comp_load()
			{

        // Tells the peers that this client finished loading, and returns without effect when
        // disconnected.
        if (mgr_network.singleton.network.is_gs_connected() == false)
        {

            return;
        }
        // get_self_control is used without a null check, so it must return a control whenever this
        // is called while connected.
        obj_control t_ctrl = mgr_obj.singleton.get_self_control();
        // The client's own acknowledgement is recorded under CPID_CB_COMP_LOAD and its network id
        // before broadcasting, so the local ack table already counts it.
        mgr_obj.singleton.set_ack_value((int)eCustomPid.CPID_CB_COMP_LOAD, t_ctrl._net_id, true);

        NetOutgoingMessage t_out_strm = mgr_network.singleton.network.create_ostrm();

        // Layout: a short packet id, then the int network id of the sender.
        t_out_strm.Write((short)eCustomPid.CPID_CB_COMP_LOAD);
        t_out_strm.Write(t_ctrl._net_id);

        
        mgr_network.singleton.network.rsend_to_all(t_out_strm);
			}

		//-------
		// dice
		//-------
		public		void	send_uu_dh_cb_move_roll_dice()
			{
						// Only the connection check runs here and nothing is sent; the same holds
						// for the other dice and direction methods below.
						if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}
			}

		public		void	send_uu_dh_cb_battle_roll_dice(bool p_npc ,int	p_net_id)
			{
						if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}
			}

		public		void	send_uu_dh_cb_sel_dir()
			{
						if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}
			}

		public		void	send_uu_dh_cb_sel_turn(int p_num)
			{
						if( mgr_network.singleton.network.is_gs_connected() == false)
					{
						return;
					}
			}

		public		void	send_uu_skill_use_to_target(  int	p_charid , int	p_target , int	p_skillcode)
			{
			}
			//------------------------------------------
			// ack
			//------------------------------------------
			public 	void		send_uu_dh_hc_your_turn(int p_idx_turn)
				{
				}

			public		void	send_uu_dh_ch_req_roll_dice(int p_idx_dice)
				{
				}
			public	void		send_uu_dh_hc_roll_dice(int p_idx_dice)
			{
			}

			/// <summary>
			/// Generic acknowledgement: it records the ack locally under p_cmd and p_obj_id, then
			/// broadcasts the command and object id, and does nothing when disconnected.
			/// </summary>
			public void send_uu_dh_ch_ack(int p_obj_id, int p_cmd)
			{
		        if (mgr_network.singleton.network.is_gs_connected() == false)
		        {
        		    return;
		        }
		        
		        mgr_obj.singleton.set_ack_value(p_cmd, p_obj_id, true);
		        
        		NetOutgoingMessage t_out_strm = mgr_network.singleton.network.create_ostrm();

		        // p_cmd is narrowed to short, so only values from -32768 to 32767 survive; for
		        // example 70000 would be written as 4464.
		        t_out_strm.Write((short)p_cmd);
		        t_out_strm.Write(p_obj_id);

		        
		        mgr_network.singleton.network.rsend_to_all(t_out_strm);
			}

			public		void	send_uu_dh_ch_req_use_skill(int	p_charid , int	p_skillcode , int p_tile)
			{
			}
			public		void	send_uu_dh_hc_use_skill(int	p_charid , int	p_skillcode , int p_tile)
			{
			}

			//------------------
			// 전투 : 주사위
			//------------------
			public		void	send_uu_dh_ch_req_roll_battle(int	p_charid, int p_value)
			{
			}
			public		void	send_uu_dh_hc_roll_battle(int p_charid , int p_value)
			{
			}
			

			public		void	send_uu_dh_comp_roll_battle()
			{
			}


			public		void	send_uu_dh_use_skill_battle(int p_charid , int p_target , int p_use_skill)
			{
			}

}
