/*
 * Serializes the data carried when a user is handed to another game server code: user_migration
 * packs buddy data, characters, login time, the loaded character and its wave info, OS type and
 * next stamina charge time, and the request and reply classes wrap it or carry the target code,
 * user id, auth key and IP endpoint. Every read must consume fields in exactly the order the
 * matching write emits them, because the Lidgren buffer holds bare values with no field tags.
 * Optional parts are marked by a leading bool before the nested user_migration, or by _b_succeed
 * in MPT_EG_GS_CHANGE_REP, and the reader checks the same flag before reading on.
 */
using System;
using System.Net;
using Lidgren.Network;

namespace qualalio
{
	public class user_migration
	{
		public st_buddy _st_buddy = null;
        /// <summary>
        /// Stays null until read meets a non-zero character count; write treats null as an empty
        /// list.
        /// </summary>
        public System.Collections.Generic.List<st_char_data> _st_char_data_list = null;

		/// <summary>
		/// Sent as the 64-bit ToBinary form, so FromBinary restores both the ticks and the
		/// DateTimeKind.
		/// </summary>
		public DateTime _login_time;
        public int _cur_loaded_charid = 0;
        /// <summary>
        /// Created up front because read and write call into it with no null check, unlike
        /// _st_buddy and the character list.
        /// </summary>
        public st_wave_info _cur_loadad_char_st_wave_info = new st_wave_info();

        public e_os_type _e_os_type = e_os_type.WIN;

        public DateTime _next_stamina_charge_time;

		public user_migration() { }
		/// <summary>
		/// Creates the buddy and list holders only when missing; if the same object is read twice,
		/// characters are appended to the list already held rather than replacing it.
		/// </summary>
		public void read(NetIncomingMessage _im)
		{
            if (null == _st_buddy)
            {
                _st_buddy = new st_buddy();
            }
			_st_buddy.read(_im);

			// The count is one byte, so 0 to 255 characters follow; with 0 the loop never runs and
			// the list is left as it was, null on a fresh object.
			int _char_data_count = _im.ReadByte();
			for (int i = 0; _char_data_count > i; ++i)
			{
                if (null == _st_char_data_list)
                { _st_char_data_list = new System.Collections.Generic.List<st_char_data>(); }

				var _st_char_data = new st_char_data();
				_st_char_data.read(_im);
                _st_char_data_list.Add(_st_char_data);
			}

			_login_time = DateTime.FromBinary(_im.ReadInt64());

            _cur_loaded_charid = _im.ReadInt32();
            _cur_loadad_char_st_wave_info.read(_im);
        
            // Any byte value is cast to e_os_type, including values with no named member.
            _e_os_type = (e_os_type)_im.ReadByte() ;

            _next_stamina_charge_time = DateTime.FromBinary(_im.ReadInt64()) ;
		}
		/// <summary>
		/// _st_buddy must be set before calling write, since it is dereferenced with no null check.
		/// </summary>
		public void write(NetOutgoingMessage _om)
		{
			_st_buddy.write(_om);

			// A null list and an empty list both go out as count 0, so the reader cannot tell them
			// apart and ends with a null list either way.
			byte _char_data_count = (null == _st_char_data_list) ? (byte)0 : (byte)_st_char_data_list.Count;
			_om.Write(_char_data_count);

			if (null != _st_char_data_list)
			{
				foreach (var _st_char_data in _st_char_data_list){
					_st_char_data.write(_om);
				}
			}

			_om.Write(_login_time.ToBinary());

            _om.Write(_cur_loaded_charid);
            _cur_loadad_char_st_wave_info.write(_om);

            byte _e_os_type = (byte)this._e_os_type;
            _om.Write(_e_os_type);

            _om.Write(_next_stamina_charge_time.ToBinary());
		}
	}
	public class MPT_UG_GS_CHANGE_REQ
	{
		public Int16 _change_gs_code ;

		public MPT_UG_GS_CHANGE_REQ() { }

		public void read(NetIncomingMessage _im)
		{
			_change_gs_code = _im.ReadInt16();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_change_gs_code);
		}
	}
	public class MPT_GE_GS_CHANGE_REQ
	{
		public Int16 _change_gs_code ;
		public Int32 _userid ;
		public user_migration	_user_migration ;

		public MPT_GE_GS_CHANGE_REQ() { }

		public void read(NetIncomingMessage _im)
		{
			_change_gs_code = _im.ReadInt16();
			_userid = _im.ReadInt32();
			// The bool written at write time says whether a migration block follows; false means
			// nothing else is left for this message.
			if (_im.ReadBoolean())
			{
				if (null == _user_migration) { _user_migration = new user_migration(); }
				if (null != _user_migration) { _user_migration.read(_im); }
			}
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_change_gs_code);
			_om.Write(_userid);
			// Presence flag: true only when _user_migration is set, and the block follows at once.
			_om.Write((null == _user_migration) ? (false) : (true));
			if (null != _user_migration) { _user_migration.write(_om); }
		}
	}
	public class MPT_EG_USER_DATA_MIGRATION_REQ
	{
		public user_migration	_user_migration ;

		public MPT_EG_USER_DATA_MIGRATION_REQ() { }

		public void read(NetIncomingMessage _im)
		{
			if (_im.ReadBoolean())
			{
				if (null == _user_migration) { _user_migration = new user_migration(); }
				if (null != _user_migration) { _user_migration.read(_im); }
			}
		}
		public void write(NetOutgoingMessage _om)
		{
			// Same presence-flag layout as MPT_GE_GS_CHANGE_REQ, minus the code and user id in
			// front.
			_om.Write((null == _user_migration) ? (false) : (true));
			if (null != _user_migration) { _user_migration.write(_om); }
		}
	}
	public class MPT_GM_GS_CHANGE_NOTIFY
	{
		public Int32 _userid ;
		public Int16 _change_gs_code ;

		public MPT_GM_GS_CHANGE_NOTIFY() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_change_gs_code = _im.ReadInt16();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_change_gs_code);
		}
	}
	public class MPT_GE_USER_DATA_MIGRATION_REP
	{
		public Int32	_userid ;
		public Int32	_auth_key ;
		public IPEndPoint	_ep ;

		public MPT_GE_USER_DATA_MIGRATION_REP() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_auth_key = _im.ReadInt32();
			// Lidgren reads the address and port back in the form its Write(IPEndPoint) produced.
			_ep = _im.ReadIPEndpoint();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_auth_key);
			_om.Write(_ep);
		}
	}
	public class MPT_EG_GS_CHANGE_REP
	{
		public Int32 _userid ;
		public bool _b_succeed ;
		public Int16 _gs_code ;
		public Int32 _auth_key ;
		public IPEndPoint _ep ;

		public MPT_EG_GS_CHANGE_REP() { }

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_b_succeed = _im.ReadBoolean();
			// On failure only the user id and flag are on the wire; _gs_code, _auth_key and _ep
			// keep their prior values, defaults on a fresh object.
			if (!_b_succeed) { return; }

			_gs_code = _im.ReadInt16();
			_auth_key = _im.ReadInt32();
			_ep = _im.ReadIPEndpoint();
		}
		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_b_succeed);
			// Must mirror read: a failed reply stops here so the reader does not look for the
			// code, key and endpoint.
			if (!_b_succeed) { return; }

			_om.Write(_gs_code);
			_om.Write(_auth_key);
			_om.Write(_ep);
		}
	}
}
