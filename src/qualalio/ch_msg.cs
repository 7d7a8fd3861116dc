/*
 * Defines the payloads that the program's servers and users exchange over Lidgren; each type has a
 * read that pulls its fields from a NetIncomingMessage and usually a write that pushes the same
 * fields into a NetOutgoingMessage. The stream carries no field tags or names, so a payload
 * decodes correctly only when read visits exactly the fields, widths and order that write emitted,
 * on every peer. Composite types nest by calling the read or write of their member structures.
 * Optional parts are preceded by a bool flag or a count. Byte arrays are prefixed with an Int32
 * length, and st_pc, st_buddy and st_char_data compare that length with the bytes left in the
 * message before reading. DateTime values travel as Int64 through ToBinary and FromBinary.
 */
using System.Collections.Generic;
using System.Net;
using System; // for DateTime
using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// Sends one value of each primitive width in a fixed order: byte, Int16, Int32, float, double,
	/// then string.
	/// </summary>
	public class st_test
	{
		public byte _aa;
		public Int16 _a;
		public Int32 _b;
		public float _c;
		public double _d;
		public string _str;

		public st_test() { }

		/// <summary>
		/// Lidgren reads raw widths with no type check, so swapping any two reads here without
		/// changing write shifts every field after them.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
			_aa = _im.ReadByte();
			_a = _im.ReadInt16();
			_b = _im.ReadInt32();
			_c = _im.ReadFloat();
			_d = _im.ReadDouble();
			_str = _im.ReadString();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_aa);
			_om.Write(_a);
			_om.Write(_b);
			_om.Write(_c);
			_om.Write(_d);
			_om.Write(_str);
		}
	}
	
	/// <summary>
	/// Layout is an Int32 user id followed by the string.
	/// </summary>
	public class st_command
    {
		public int _userid;
		public string _cmd;

		public st_command() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_cmd = _im.ReadString();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_cmd);
		}
	}

	/// <summary>
	/// Fixed 12-byte layout of three floats. It is a struct, so containers must keep it as a field
	/// (not a property) for read to fill the stored value instead of a copy.
	/// </summary>
	public struct st_vec
	{
		public float _x, _y, _z;

		public void read(NetIncomingMessage _im)
		{
			_x = _im.ReadFloat();
			_y = _im.ReadFloat();
			_z = _im.ReadFloat();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_x);
			_om.Write(_y);
			_om.Write(_z);
		}
	}

	/// <summary>
	/// Fixed 16-byte layout of four Int32 values in the order hp, mp, att, def.
	/// </summary>
	public struct st_stat
	{
		public int _hp, _mp, _att, _def;

		public void read(NetIncomingMessage _im)
		{
			_hp = _im.ReadInt32();
			_mp = _im.ReadInt32();
			_att = _im.ReadInt32();
			_def = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_hp);
			_om.Write(_mp);
			_om.Write(_att);
			_om.Write(_def);
		}
	}

	
	public class st_thumbnail_char_data
	{
		public System.Int32 _charid;
		public System.Int32 _class;
		public System.Int32 _lv;
		public System.DateTime _latest_access_time;


		public st_thumbnail_char_data() { }

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_class = _im.ReadInt32();
			_lv = _im.ReadInt32();
			// ToBinary packs the ticks and the DateTimeKind into one Int64, and FromBinary
			// restores both, so a Local time is shown in the receiving machine's local zone.
			Int64 dtime = _im.ReadInt64();
			_latest_access_time = DateTime.FromBinary(dtime);
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_class);
			_om.Write(_lv);
			_om.Write(_latest_access_time.ToBinary());
		}
	}

	/// <summary>
	/// The optional _data block is preceded by a bool. When it is absent, read leaves _data
	/// untouched, so a new instance keeps null.
	/// </summary>
	public class st_pc
	{
		public int _charid;
		public string _name = string.Empty;
		public byte[] _data;

		public st_pc() { }

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_name = _im.ReadString();
			bool b = _im.ReadBoolean();
			if (b)
			{
				int size = _im.ReadInt32();
				// A length is rejected when it is negative or larger than the bytes left. For
				// example, with LengthBytes 40, PositionInBytes 30 and size 16, only 10 bytes
				// remain, so it throws before ReadBytes.
				if (size < 0 || _im.LengthBytes - _im.PositionInBytes < size)
				{
					throw new NetException("data length exceeds message size");
				}
				_data = _im.ReadBytes(size);
			}
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_name);
			// Null and empty arrays both send false, so an empty array arrives on the other side
			// as null.
			bool b = _data != null && 0 < _data.Length ? true : false;
			_om.Write(b);
			if (b)
			{
				_om.Write(_data.Length);
				_om.Write(_data);
			}
		}
	}

	/// <summary>
	/// Has no strings, so the layout is a fixed 48 bytes: two Int32 (8), st_stat (16), then
	/// position and direction st_vec (12 each).
	/// </summary>
	public class st_npc
	{
		public int _group;
		public int _res_code;
		public st_stat _st_stat;
		public st_vec _st_pos, _st_dir;

		public st_npc() { }

		public void read(NetIncomingMessage _im)
		{
			_group = _im.ReadInt32();
			_res_code = _im.ReadInt32();
			// These calls work on the struct fields in place because they are accessed as fields.
			// Making them properties would make read fill temporary copies.
			_st_stat.read(_im);
			_st_pos.read(_im);
			_st_dir.read(_im);
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_group);
			_om.Write(_res_code);
			_st_stat.write(_om);
			_st_pos.write(_om);
			_st_dir.write(_om);
		}
	}

	/// <summary>
	/// The layout ends with the mode sent as one byte, so e_zone_mode values must lie in 0..255 to
	/// survive the (byte) cast in write.
	/// </summary>
	public class st_zone
	{
		public int _zone_id; // 식별자
		public int _world_code; // 월드 코드
		public int _zone_code; // 사냥 코드
		public string _title; // 대기실 제목
		public string _host_account_name; // 대기실 방장의 게임 이름
		public bool _b_battle; // 대기실 진행 여부
		public byte _cur_pc_count; // 현재 참가자 수
		public byte _max_pc_count; // 최대 참가인원
		public bool _b_password; // 비밀 대기실 여부
		public e_zone_mode _e_zone_mode; // 모드 ( 스커미시, GVG )
		public byte _host_char_lv; // 방장 레벨

		public st_zone() { }

		public void read(NetIncomingMessage _im)
		{
			_zone_id = _im.ReadInt32();
			_world_code = _im.ReadInt32();
			_zone_code = _im.ReadInt32();
			_title = _im.ReadString();
			_host_account_name = _im.ReadString();
			_b_battle = _im.ReadBoolean();
			_cur_pc_count = _im.ReadByte();
			_max_pc_count = _im.ReadByte();
			_b_password = _im.ReadBoolean();
			// The byte is cast back with no range check, so an unknown value becomes an enum value
			// with no named member.
			_e_zone_mode = (e_zone_mode)_im.ReadByte();
			_host_char_lv = _im.ReadByte();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_zone_id);
			_om.Write(_world_code);
			_om.Write(_zone_code);
			_om.Write(_title);
			_om.Write(_host_account_name);
			_om.Write(_b_battle);
			_om.Write(_cur_pc_count);
			_om.Write(_max_pc_count);
			_om.Write(_b_password);
			_om.Write((byte)_e_zone_mode);
			_om.Write(_host_char_lv);
		}
	}

	/// <summary>
	/// Describes one network endpoint pair. is_in_nat compares the external and internal addresses.
	/// </summary>
	public class st_peer
	{
		public int _net_id;
		public bool _b_listener;
		public IPEndPoint _external_addr; // ip ( 호스트 IP or 서버 공인 IP )
		public IPEndPoint _internal_addr; // 내부 ip ( 빈 문자열일 경우, =_ip )

		public st_peer() { }

		public void read(NetIncomingMessage _im)
		{
			_net_id = _im.ReadInt32();
			_b_listener = _im.ReadBoolean();
			_external_addr = _im.ReadIPEndpoint();
			_internal_addr = _im.ReadIPEndpoint();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_net_id);
			_om.Write(_b_listener);
			_om.Write(_external_addr);
			_om.Write(_internal_addr);
		}
		public bool is_in_nat()
		{
			return object.Equals(_external_addr, _internal_addr) ? false : true;
		}
	}	

	/// <summary>
	/// Carries the server code as Int16, giving a 6-byte layout. MPT_EG_GSCODE_NOTIFY and
	/// gs_status_info send a server code as Int32, so each message must be read with its own width.
	/// </summary>
	public class st_gs_status
	{
		public Int16 _gs_code; // 게임 서버 코드
		public Int32 _ccu_count; // 현재 유저 수

		public st_gs_status() { }

		public void read(NetIncomingMessage _im)
		{
			_gs_code = _im.ReadInt16();
			_ccu_count = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_gs_code);
			_om.Write(_ccu_count);
		}
	}


	//----------------------------------------------------------------------
	//	GL(Gameland Server),	GS(Game Server), M(Matching Server), 
	//	U(유저),				E(Election Server) 
	//----------------------------------------------------------------------
	public class st_buddy
	{
		public string _account_name; // 게임 이름
		public Int32 _userid; // 계정 코드
		public ulong _coin; // 게임 머니
		public ulong _gold;

		// 리미티드 데이터
		public int _latest_update_char_id;
		public List<Int32> _slot_charid_list = new List<Int32>();
		public byte[] _data0; // 유저 전체데이터

		// 미접속
		public int _stamina; // 스태미나 계정 스태미나

		// 데이터 테이블에서 가져오는 것들
		public string _nickname; // 게임 닉네임
		public bool _b_nickname_registered; // 게임 닉네임을 등록했나?
		public bool _b_stamina_recv_btn_active; // 스테미나 받는 버튼 활성화 및 표시처리
		public byte _stamina_gift_able_count; // 스테미나 선물 가능 횟수
		public Int32 _kakao_invite_count;

		public st_buddy() { }

		/// <summary>
		/// Coin and gold are applied independently. A status whose coin is empty but whose gold is
		/// not replaces only _gold.
		/// </summary>
		public void set_update_status(st_update_user_status _status)
		{
			if (!_status.is_coin_empty())
			{
				_coin = _status._coin;
			}
			if (!_status.is_gold_empty())
			{
				_gold = _status._gold;
			}
		}

		/// <summary>
		/// Write order is account name, id, coin, gold, latest char id, slot list, data blob,
		/// stamina, then the table fields. read follows the same sequence.
		/// </summary>
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_account_name);
			_om.Write(_userid);
			_om.Write(_coin);
			_om.Write(_gold);
			_om.Write(_latest_update_char_id);
			// The slot count travels as one byte, so the reader takes back at most 255 ids. A null
			// list and an empty list both send 0.
			byte cnt = 0;
			{ // send slot charid list
				if (_slot_charid_list == null)
				{
					_om.Write(cnt); // invalid count
				}
				else
				{
					cnt = (byte)_slot_charid_list.Count;
					_om.Write(cnt);

					foreach (int a in _slot_charid_list)
					{
						_om.Write(a);
					}
				}
			}
			// The blob's length is an Int32 prefix, and null or empty sends 0 with no bytes after
			// it.
			int buf_len = 0;
			if (_data0 != null && 0 < _data0.Length)
			{
				_om.Write(_data0.Length);
				_om.Write(_data0);
			}
			else
			{
				_om.Write(buf_len);
			}

			_om.Write(_stamina);
			_om.Write(_nickname);
			_om.Write(_b_nickname_registered);
			_om.Write(_b_stamina_recv_btn_active);
			_om.Write(_stamina_gift_able_count);
			_om.Write(_kakao_invite_count);
		}
		public void read(NetIncomingMessage _im)
		{
			_account_name = _im.ReadString();
			_userid = _im.ReadInt32();
			_coin = _im.ReadUInt64();
			_gold = _im.ReadUInt64();
			_latest_update_char_id = _im.ReadInt32();
			// With a count of 0 the list is not replaced, so a new instance keeps the empty list
			// from its field initializer.
			int cnt = _im.ReadByte();
			if (0 < cnt)
			{	// read slot charid list
				_slot_charid_list = new List<int>();
				for (int i = 0; i < cnt; ++i)
				{
					_slot_charid_list.Add(_im.ReadInt32());
				}
			}
			int buf_len = _im.ReadInt32();
			// A zero or negative length skips the blob and leaves _data0 as it was. A positive
			// length is checked against the remaining bytes before reading.
			if (0 < buf_len)
			{
				if (_im.LengthBytes - _im.PositionInBytes < buf_len)
				{
					throw new NetException("data length exceeds message size");
				}
				_data0 = _im.ReadBytes(buf_len);
			}
			_stamina = _im.ReadInt32();
			_nickname = _im.ReadString();
			_b_nickname_registered = _im.ReadBoolean();
			_b_stamina_recv_btn_active = _im.ReadBoolean();
			_stamina_gift_able_count = _im.ReadByte();
			_kakao_invite_count = _im.ReadInt32();
		}
	}
	//----------------------------------------------------------------------
	// 슬롯 당 전체 캐릭터 데이터 정보
	//----------------------------------------------------------------------
	public class st_char_data
	{
		public System.Int32 _charid;
		public byte[] _data0; // 캐릭터 데이터 ( 위치, 레벨..)
		public byte[] _data1; // 캐릭터 장착 데이터
		public byte[] _data2; // 캐릭터 인벤토리 데이터
		public System.DateTime _update_time;
		/// <summary>
		/// Created up front so that read and write can call it without a null check.
		/// </summary>
		public char_status _char_status = new char_status();

		public st_char_data() { }

		/// <summary>
		/// Layout is charid, update time as Int64, three length-prefixed blobs in the order _data0,
		/// _data1, _data2, then char_status. Each empty or null blob sends a 0 length.
		/// </summary>
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_update_time.ToBinary());
			int buf_len = 0;
			if (_data0 != null && 0 < _data0.Length)
			{
				_om.Write(_data0.Length);
				_om.Write(_data0);
			}
			else
			{
				_om.Write(buf_len);
			}
			if (_data1 != null && 0 < _data1.Length)
			{
				_om.Write(_data1.Length);
				_om.Write(_data1);
			}
			else
			{
				_om.Write(buf_len);
			}
			if (_data2 != null && 0 < _data2.Length)
			{
				_om.Write(_data2.Length);
				_om.Write(_data2);
			}
			else
			{
				_om.Write(buf_len);
			}

			_char_status.write(_om);
		}
		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			Int64 db_time = _im.ReadInt64();
			_update_time = DateTime.FromBinary(db_time);

			// Each blob is length-checked on its own. A 0 length leaves that array unchanged, so
			// empty arrays arrive as null on a new instance.
			int buf_len = _im.ReadInt32();
			if (0 < buf_len)
			{
				if (_im.LengthBytes - _im.PositionInBytes < buf_len)
				{
					throw new NetException("data length exceeds message size");
				}
				_data0 = _im.ReadBytes(buf_len);
			}
			buf_len = _im.ReadInt32();
			if (0 < buf_len)
			{
				if (_im.LengthBytes - _im.PositionInBytes < buf_len)
				{
					throw new NetException("data length exceeds message size");
				}
				_data1 = _im.ReadBytes(buf_len);
			}
			buf_len = _im.ReadInt32();
			if (0 < buf_len)
			{
				if (_im.LengthBytes - _im.PositionInBytes < buf_len)
				{
					throw new NetException("data length exceeds message size");
				}
				_data2 = _im.ReadBytes(buf_len);
			}

			_char_status.read(_im);
		}
	}

	
	/// <summary>
	/// read keeps a reference to the message itself instead of parsing fields. The holder reads the
	/// remaining payload from _im's current position later.
	/// </summary>
	public class MPT_STREAM {
		public NetIncomingMessage _im;
		public MPT_STREAM() { }
		public void read(NetIncomingMessage __im)
		{
			_im = __im;
		}
	}

	/// <summary>
	/// For messages with no payload: read consumes nothing, and there is no write.
	/// </summary>
	public class MPT_NULL {
		public MPT_NULL() { }
		public void read(NetIncomingMessage _im)
		{
		}
	}
    
	/// <summary>
	/// The whole payload is one Int32 server code.
	/// </summary>
	public class MPT_EG_GSCODE_NOTIFY {
		public Int32 _gs_code; // GS서버코드
		public MPT_EG_GSCODE_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			_gs_code = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_gs_code);
		}
	};

	// 1. GE -> U -> E ( 유저 Listen Addr 전송 )
	public class MPT_GE_USER_LISTEN_ADDRESS_NOTIFY {
		public gs_info _gs_info;
		public IPEndPoint _listen_ep; // 연결할 ep
		public Int32 _norm_conn_count; // 현재 연결된 지역 유저 수
		public Int32 _gs_change_prepare_ccu_count; // 서버 전환 대상자 수 ( 최종 접속 유저이므로, 이 인원만 계산에 넣으면 됨.. )

		public MPT_GE_USER_LISTEN_ADDRESS_NOTIFY() { }

		/// <summary>
		/// Read order is endpoint, count, gs_info, then the prepare count. write must keep the same
		/// sequence.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
			_listen_ep = _im.ReadIPEndpoint();
			_norm_conn_count = _im.ReadInt32();
			{
				// Reuses an existing gs_info and creates one only when missing. write dereferences
				// _gs_info directly, so it must be set before sending.
				if (_gs_info == null)
				{
					_gs_info = new gs_info();
				}
				_gs_info.read(_im);
			}
			_gs_change_prepare_ccu_count = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_listen_ep);
			_om.Write(_norm_conn_count);
			_gs_info.write(_om);
			_om.Write(_gs_change_prepare_ccu_count);
		}
	}

	/// <summary>
	/// Fixed 8-byte layout. Both counts are Int16, so they cannot exceed 32767.
	/// </summary>
	public class gs_status_info
	{
		public Int32 _gs_code;
		public Int16 _current_access_count;
		public Int16 _max_accssable_count;

		public gs_status_info() { }

		public void read(NetIncomingMessage _im)
		{
			_gs_code = _im.ReadInt32();
			_current_access_count = _im.ReadInt16();
			_max_accssable_count = _im.ReadInt16();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_gs_code);
			_om.Write(_current_access_count);
			_om.Write(_max_accssable_count);
		}
	};

	public class gs_group_info {
		public string _gs_name;
		public IPEndPoint _gs_access_ep;
		public Int32 _current_access_count;
		public Int32 _max_accssable_count;
		public bool _b_created; // 유저가 없어도 데이터가 있으면
		// ui setting은 모든 serrver 그룹에서 동일해야 한다.
		public st_ui_setting _st_ui_setting;

		public gs_group_info() { }

		public void read(NetIncomingMessage _im)
		{
			_gs_name = _im.ReadString();
			_gs_access_ep = _im.ReadIPEndpoint();
			_current_access_count = _im.ReadInt32();
			_max_accssable_count = _im.ReadInt32();
			_b_created = _im.ReadBoolean();
			{
				// As with gs_info above, the setting is created only when missing. write needs
				// _st_ui_setting to be non-null.
				if (_st_ui_setting == null)
				{
					_st_ui_setting = new st_ui_setting();
				}
				_st_ui_setting.read(_im);
			}
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_gs_name);
			_om.Write(_gs_access_ep);
			_om.Write(_current_access_count);
			_om.Write(_max_accssable_count);
			_om.Write(_b_created);
			_st_ui_setting.write(_om);
		}
	};

	// E(거점서버)->U( GS 접속 데이터 전송 )
	public class MPT_EU_GS_ACCESS_DATA_NOTIFY
	{
		public List<gs_group_info> _gs_group_info_list;
		public string _id, _pwd; // 계정 id, pwd | Empty 일떈 게스트, <-로그인 요청 할 때 클라에게 받은 id, pwd 보냄.
		public int _vesion; // ver
		public MPT_EU_GS_ACCESS_DATA_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			// The bool says whether a list follows. When it is false, _gs_group_info_list is left
			// as it was, null on a new instance.
			bool valid_list = _im.ReadBoolean();
			if (valid_list)
			{
				int list_count = _im.ReadInt32();
				// Each entry takes more than one byte, so a count larger than the remaining bytes
				// cannot be valid. For example, 1000 entries against 20 bytes left throws. A
				// negative count passes and produces an empty list.
				if (_im.LengthBytes - _im.PositionInBytes < list_count)
				{
					throw new NetException("list count exceeds message size");
				}
				_gs_group_info_list = new List<gs_group_info>();
				for (int i = 0; i < list_count; i++)
				{
					gs_group_info _info = new gs_group_info();
					_info.read(_im);
					_gs_group_info_list.Add(_info);
				}
			}

			_id = _im.ReadString();
			_pwd = _im.ReadString();
			_vesion = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			// Null and empty lists both send false and skip the count.
			_om.Write(_gs_group_info_list != null && 0 < _gs_group_info_list.Count ? true : false);
			if (_gs_group_info_list != null && 0 < _gs_group_info_list.Count)
			{
				_om.Write(_gs_group_info_list.Count);
				foreach (gs_group_info _info in _gs_group_info_list)
				{
					_info.write(_om);
				}
			}
			{
				// The id, password and version are always sent, whether or not a list was written.
				_om.Write(_id);
				_om.Write(_pwd);
				_om.Write(_vesion);
			}
		}
	}
	// GE -> GU // GU -> GE : 간단한 핸드쉐이크
	public class MPT_GE_CREATE_USER_REQ {

		public e_gs_connection_type _e_gs_connection_type; // .. 매칭서버로부터 gs에게 userinfo 전송		
		public IPEndPoint _user_ep; // where is user ?? ( net ip address -> use net session's id in native )
		public System.Int32 _userid; // userid ( serial id ) -> 유저 좌표처리 등에서 사용될 것임
		public string _account_name; // the user account getting name

		public MPT_GE_CREATE_USER_REQ() { }

		/// <summary>
		/// Read order is connection type byte, endpoint, user id, account name.
		/// MPT_EG_CREATE_USER_REP adds a bool before the name, so the two layouts differ.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
			_e_gs_connection_type = (e_gs_connection_type)_im.ReadByte();
			_user_ep = _im.ReadIPEndpoint();
			_userid = _im.ReadInt32(); // get userid
			_account_name = _im.ReadString();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write((byte)_e_gs_connection_type);
			_om.Write(_user_ep);
			_om.Write(_userid);
			_om.Write(_account_name);
		}
	}

	// GU -> GE -> GM // GM -> GE -> GU.
	public class MPT_EG_CREATE_USER_REP {
		public e_gs_connection_type _e_gs_connection_type;
		public IPEndPoint _user_ep; // where is user ?? ( net ip address -> use net session's id in native )
		public System.Int32 _userid; // userid ( serial id ) -> 유저 좌표처리 등에서 사용될 것임
		public bool _b_dupl; // 다른 유저 id와 중복인가??		
		public string _account_name; // the user account getting name

		public MPT_EG_CREATE_USER_REP() { }

		public void read(NetIncomingMessage _im)
		{
			_e_gs_connection_type = (e_gs_connection_type)_im.ReadByte();
			_user_ep = _im.ReadIPEndpoint();
			_userid = _im.ReadInt32(); // get userid
			// This duplicate flag sits between the user id and the account name, and both sides
			// must keep it there.
			_b_dupl = _im.ReadBoolean();
			_account_name = _im.ReadString();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write((byte)_e_gs_connection_type);
			_om.Write(_user_ep);
			_om.Write(_userid);
			_om.Write(_b_dupl);
			_om.Write(_account_name);
		}

	};

	// GE -> U -> M // M -> U -> GE ( 로그인에 대해 매칭서버에 등록 )
	public class MPT_GM_CREATE_USER_REQ {
		public System.Int32 _userid; // userid ( serial id )
		public string _account_name; // the user account getting name		
		public e_gs_connection_type _e_gs_connection_type;		

		public MPT_GM_CREATE_USER_REQ() { }

		/// <summary>
		/// Unlike the GE request, this layout puts the connection type last, after the account
		/// name.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32(); // get userid
			_account_name = _im.ReadString();
			_e_gs_connection_type = (e_gs_connection_type)_im.ReadByte();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_account_name);
			_om.Write((byte)_e_gs_connection_type);
		}
	}

	// GU -> M
	public class MPT_MG_CREATE_USER_REP {
		public System.Int32 _userid; // userid ( serial id )
		public e_gs_connection_type _e_gs_connection_type;
		public System.DateTime _next_pvp_rank_calc_timed; // 다음 PVP 랭크 계산 시간 ( 서버타임 )
		public System.DateTime _next_wave_rank_calc_timed; // 다음 Wave Rank(레이드) 계산 시간 ( 서버타임 )

		public MPT_MG_CREATE_USER_REP() { }

		/// <summary>
		/// Layout is user id, connection type byte, then two DateTimes as Int64 via ToBinary.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32(); // get userid
			_e_gs_connection_type = (e_gs_connection_type)_im.ReadByte();
			_next_pvp_rank_calc_timed = DateTime.FromBinary(_im.ReadInt64()) ;
			_next_wave_rank_calc_timed = DateTime.FromBinary(_im.ReadInt64());
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write((byte)_e_gs_connection_type);
			_om.Write(_next_pvp_rank_calc_timed.ToBinary());
			_om.Write(_next_wave_rank_calc_timed.ToBinary());
		}
	}

	// GE --> GU
	public class MPT_GU_AUTH_NOTIFY {
		public Int32 _failcode; // 실패 코드 ( 0 이 성공 )
		public Int16 _gs_code; // GS서버코드
		public Int32 _database_code;

		public MPT_GU_AUTH_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			// The failure code is Int32 and the server code Int16, matching st_gs_status's width
			// rather than MPT_EG_GSCODE_NOTIFY's.
			_failcode = _im.ReadInt32();
			_gs_code = _im.ReadInt16();
			_database_code = _im.ReadInt32();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_failcode);
			_om.Write(_gs_code);
			_om.Write(_database_code);
		}
	};

	// GE --> GM
	public class MPT_GE_DESTROY_USER_NOTIFY {
		/// <summary>
		/// The payload is a single Int32. MPT_GM_DESTROY_USER_NOTIFY has the same four-byte layout,
		/// so nothing in the payload tells them apart.
		/// </summary>
		public System.Int32 _userid; // userid ( serial id )

		public MPT_GE_DESTROY_USER_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32(); // get userid
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
		}

	};
	// GM --> 자신 ( undo CreateUserReq, 중복문제시 전처리), 셧다운 끊김..
	public class MPT_GM_DESTROY_USER_NOTIFY {
		/// <summary>
		/// Same single-Int32 layout as MPT_GE_DESTROY_USER_NOTIFY.
		/// </summary>
		public System.Int32 _userid; // userid ( serial id )

		public MPT_GM_DESTROY_USER_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32(); // get userid
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
		}
	};
	// GU --> GE, 캐릭터 정보 응답
	public class MPT_GU_CHAR_LOBBY_DATA_NOTIFY {
		public st_buddy _st_buddy;
		public List<st_char_data> _st_char_data_list; // 캐릭터 정보 리스트
		public System.DateTime _next_pvp_rank_calc_timed; // 다음 PVP 랭크 계산 시간 ( 서버타임 )
		public System.DateTime _next_wave_rank_calc_timed; // 다음 Wave Rank(레이드) 계산 시간 ( 서버타임 )

		public MPT_GU_CHAR_LOBBY_DATA_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			// Reuses an existing buddy, or creates one, before reading its nested layout.
			if (_st_buddy == null)
			{
				_st_buddy = new st_buddy();
			}
			_st_buddy.read(_im);

			// The character count is one byte. With 0, _st_char_data_list is not replaced and
			// stays null on a new instance.
			int cnt = _im.ReadByte();
			if (0 < cnt)
			{
				_st_char_data_list = new List<st_char_data>();
				for (int i = 0; i < cnt; ++i)
				{
					st_char_data _data = new st_char_data();
					_data.read(_im);
					_st_char_data_list.Add(_data);
				}
			}
			_next_pvp_rank_calc_timed = DateTime.FromBinary(_im.ReadInt64());
			_next_wave_rank_calc_timed = DateTime.FromBinary(_im.ReadInt64());
		}
		public void write(NetOutgoingMessage _om)
		{
			// _st_buddy is written without a null check, so it must be set before sending.
			_st_buddy.write(_om);
			byte cnt = 0;
			if (_st_char_data_list == null)
			{
				_om.Write(cnt); // invalid count
			}
			else
			{
				// The count is cast to a byte, so the reader reads back at most 255 entries. A
				// null list sends 0.
				cnt = (byte)_st_char_data_list.Count;
				_om.Write(cnt);

				foreach (st_char_data a in _st_char_data_list)
				{
					a.write(_om);
				}
			}
			_om.Write(_next_pvp_rank_calc_timed.ToBinary());
			_om.Write(_next_wave_rank_calc_timed.ToBinary());
		}
	}
	// GU --> GE, 새로운 캐릭 생성
	public class MPT_UG_CREATE_NEW_CHAR_REQ {
		public int _slot_index; // 계정 슬롯 인덱스
		/// <summary>
		/// Created up front so read fills this instance and write can call it directly.
		/// </summary>
		public st_char_data _st_char_data = new st_char_data();

		public MPT_UG_CREATE_NEW_CHAR_REQ() { }

		public void read(NetIncomingMessage _im)
		{
			// The slot index comes first and the nested character layout follows it.
			_slot_index = _im.ReadInt32();
			_st_char_data.read(_im);
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_slot_index);
			_st_char_data.write(_om);
		}
	}
}
