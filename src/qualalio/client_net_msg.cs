/*
 * Defines the payload classes exchanged over a Lidgren connection for characters, zones, battles
 * and in-zone events. Each class holds public fields and reads or writes them in a fixed order,
 * with no tags or lengths, so a class's read must consume fields in exactly the order its write
 * emits them or every later field is misread. Nested structures are serialized by their own read
 * and write methods inside the same message. Optional parts are preceded by a Boolean presence
 * flag, and lists by an Int32 element count. Some classes have only read or only write, because
 * each is decoded or encoded on one side only.
 */
using Lidgren.Network;
using System;
using System.Collections.Generic;

namespace qualalio
{
    /// <summary>
    /// Reply carrying a single Int32 character id, so its whole payload is that one value.
    /// </summary>
    public class MPT_GU_CREATE_NEW_CHAR_REP
    {
        public int _charid;

        public MPT_GU_CREATE_NEW_CHAR_REP()
        {
        }

        /// <summary>
        /// Expects the incoming message to be positioned at the start of this payload, since
        /// nothing here checks a type marker or a length.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
        }
    }

    /// <summary>
    /// Both fields are Int32, so swapping their order in read or write would not fail; the slot
    /// index and character id would silently trade values.
    /// </summary>
    public class MPT_UG_DELETE_CHAR_REQ
    {
        public int _slot_index;
        public int _charid;

        public MPT_UG_DELETE_CHAR_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._slot_index = _im.ReadInt32();
            this._charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._slot_index);
            _om.Write(this._charid);
        }
    }

    /// <summary>
    /// Uses the same layout as the delete request (slot index, then character id), so the two
    /// classes decode each other's bytes identically.
    /// </summary>
    public class MPT_GU_DELETE_CHAR_REP
    {
        public int _slot_index;
        public int _charid;

        public MPT_GU_DELETE_CHAR_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._slot_index = _im.ReadInt32();
            this._charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._slot_index);
            _om.Write(this._charid);
        }
    }

    /// <summary>
    /// Extends st_update_data_stream and adds an optional user status after the base fields.
    /// </summary>
    public class MPT_UG_UPDATE_USER_REQ : st_update_data_stream
    {
        public st_update_user_status _st_update_user_status;

        public MPT_UG_UPDATE_USER_REQ()
        {
        }

        /// <summary>
        /// Declared with new, not override, so it runs only when the object is called through a
        /// reference of this type; through a base reference only the base fields would be read.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            // Base fields come first on the wire, then the presence flag, then the status,
            // mirroring write.
            base.read(_im);
            bool has_token = false;
            has_token = _im.ReadBoolean();
            // When the flag is false the status field is left as it was, which is null on a
            // freshly constructed instance.
            if (has_token == true)
            {
                this._st_update_user_status = new st_update_user_status();
                this._st_update_user_status.read(_im);
            }
        }

        /// <summary>
        /// Like read, this hides the base write, so the caller must hold this type for the status
        /// block to be sent.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            base.write(_om);
            bool has_token = false;
            // A null status and one whose is_empty reports true are encoded the same way, as a
            // lone false flag, so the receiver sees both as null.
            if (this._st_update_user_status == null || this._st_update_user_status.is_empty() == true)
            {
                _om.Write(has_token);
            }
            else
            {
                // The true flag must come before the status fields because read decides from it
                // whether to parse them.
                has_token = true;
                _om.Write(has_token);
                this._st_update_user_status.write(_om);
            }
        }
    }

    /// <summary>
    /// Reply carrying a single byte index, which limits the value to 0 through 255.
    /// </summary>
    public class MPT_GU_UPDATE_USER_REP
    {
        public byte _dataindex;

        public MPT_GU_UPDATE_USER_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._dataindex = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._dataindex);
        }
    }

    /// <summary>
    /// Unlike the user update request, the character id comes before the base stream fields, so the
    /// order differs between the two derived classes.
    /// </summary>
    public class MPT_UG_UPDATE_CHAR_REQ : st_update_data_stream
    {
        public int _charid;
        public st_update_char_status _st_update_char_status;

        public MPT_UG_UPDATE_CHAR_REQ()
        {
        }

        /// <summary>
        /// Also hides the base read; the steps are character id, base fields, presence flag, then
        /// the optional character status.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            base.read(_im);
            bool has_token = false;
            has_token = _im.ReadBoolean();
            if (has_token == true)
            {
                this._st_update_char_status = new st_update_char_status();
                this._st_update_char_status.read(_im);
            }
        }

        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            base.write(_om);
            bool has_token = false;
            // An empty status is dropped the same way as a null one, leaving only a false flag on
            // the wire.
            if (this._st_update_char_status == null || this._st_update_char_status.is_empty() == true)
            {
                _om.Write(has_token);
            }
            else
            {
                has_token = true;
                _om.Write(has_token);
                this._st_update_char_status.write(_om);
            }
        }
    }

    /// <summary>
    /// Reply pairing a character id with a one-byte index, written in that order.
    /// </summary>
    public class MPT_GU_UPDATE_CHAR_REP
    {
        public int _charid;
        public byte _dataindex;

        public MPT_GU_UPDATE_CHAR_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._dataindex = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._dataindex);
        }
    }

    /// <summary>
    /// Notification of three fields; the last, _lv, travels as a single byte, so only values 0 to
    /// 255 survive the round trip.
    /// </summary>
    public class MPT_GM_UPDATE_CHAR_NOTIFY
    {
        public int _userid;
        public int _charid;
        public byte _lv;

        public MPT_GM_UPDATE_CHAR_NOTIFY()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._userid = _im.ReadInt32();
            this._charid = _im.ReadInt32();
            this._lv = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._userid);
            _om.Write(this._charid);
            _om.Write(this._lv);
        }
    }

    /// <summary>
    /// Write-only reply holding a counted list of server status entries.
    /// </summary>
    public class MPT_EU_GS_LIST_REP
    {
        public List<st_gs_status> _st_gs_status_list;

        public MPT_EU_GS_LIST_REP()
        {
        }

        public void write(NetOutgoingMessage _om)
        {
            // A null list is sent as a count of 0, so the receiver cannot tell null from an empty
            // list; with three entries the stream is the Int32 3 followed by the three entries in
            // list order.
            if (this._st_gs_status_list == null)
            {
                _om.Write(0);
            }
            else
            {
                _om.Write(this._st_gs_status_list.Count);
                foreach (st_gs_status _st_gs_status in this._st_gs_status_list)
                {
                    _st_gs_status.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Request to create a zone; the mode starts at e_invalid, and _st_pc is allocated up front so
    /// read can fill it directly.
    /// </summary>
    public class MPT_UG_CREATE_ZONE_REQ
    {
        public e_zone_mode _e_zone_mode = e_zone_mode.e_invalid;
        public int _world_code;
        public int _zone_code;
        public string _title;
        public string _account_name;
        public string _password;
        public int _max_char_count;

        public st_pc _st_pc = new st_pc();

        public MPT_UG_CREATE_ZONE_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            // The mode travels as one byte and is cast straight back to e_zone_mode, so any byte
            // value is accepted as is; enum values must fit in a byte for the round trip to hold.
            this._e_zone_mode = (e_zone_mode)_im.ReadByte();
            this._world_code = _im.ReadInt32();
            this._zone_code = _im.ReadInt32();
            this._title = _im.ReadString();
            this._account_name = _im.ReadString();
            this._password = _im.ReadString();
            this._max_char_count = _im.ReadInt32();

            // The nested character structure is read last, after all the scalar and string fields,
            // matching write.
            this._st_pc.read(_im);
        }
        public void write(NetOutgoingMessage _om)
        {
            // Casting to byte keeps the mode at one byte on the wire, which is what read expects.
            _om.Write((byte)this._e_zone_mode);
            _om.Write(this._world_code);
            _om.Write(this._zone_code);
            _om.Write(this._title);
            _om.Write(this._account_name);
            _om.Write(this._password);
            _om.Write(this._max_char_count);

            this._st_pc.write(_om);
        }
    };

    /// <summary>
    /// Reply with zone id, character id and a one-byte team index; write is listed before read
    /// here, but both use the same field order.
    /// </summary>
    public class MPT_GU_CREATE_ZONE_REP
    {
        public int _zone_id;
        public int _charid;
        public byte _selected_team_index;

        public MPT_GU_CREATE_ZONE_REP()
        {
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._zone_id);
            _om.Write(this._charid);

            _om.Write(this._selected_team_index);
        }

        public void read(NetIncomingMessage _im)
        {
            this._zone_id = _im.ReadInt32();
            this._charid = _im.ReadInt32();

            this._selected_team_index = _im.ReadByte();
        }
    }

    /// <summary>
    /// Request for one page of the zone list for a world code, both sent as Int32.
    /// </summary>
    public class MPT_UG_ZONE_LIST_REQ
    {
        public int _world_code;
        public int _page;

        public MPT_UG_ZONE_LIST_REQ()
        {

        }
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._world_code);
            _om.Write(this._page);
        }
        public void read(NetIncomingMessage _im)
        {
            this._world_code = _im.ReadInt32();
            this._page = _im.ReadInt32();
        }
    }
    /// <summary>
    /// Reply with one page of zones: three Int32 header values, an Int32 count, then that many zone
    /// entries.
    /// </summary>
    public class MPT_GU_ZONE_LIST_REP
    {
        public int _world_code;
        public int _page;
        public int _total_page;

        public List<st_zone> _st_zone_vec;



        public MPT_GU_ZONE_LIST_REP()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._world_code);
            _om.Write(this._page);
            _om.Write(this._total_page);

            // As with the server list, a null zone list is encoded as count 0.
            if (this._st_zone_vec == null)
            {
                _om.Write(0);
            }
            else
            {
                _om.Write(this._st_zone_vec.Count);

                foreach (st_zone _st_zone in this._st_zone_vec)
                {
                    _st_zone.write(_om);
                }
            }
        }

        public void read(NetIncomingMessage _im)
        {
            this._world_code = _im.ReadInt32();
            this._page = _im.ReadInt32();
            this._total_page = _im.ReadInt32();

            // The count is read before any entries, because it alone tells the loop how many
            // st_zone records follow.
            int _st_zone_vec_cnt = _im.ReadInt32();
            // The list is allocated only for a positive count; for 0 it stays as it was (null on a
            // new instance) and the loop below does not run. For a count of 2, a new list is made
            // and two entries are read into it in order.
            if (0 < _st_zone_vec_cnt)
            {
                this._st_zone_vec = new List<st_zone>();
            }

            for (int i = 0; i < _st_zone_vec_cnt; i++)
            {
                st_zone _st_zone = new st_zone();
                _st_zone.read(_im);

                this._st_zone_vec.Add(_st_zone);
            }
        }
    }

    /// <summary>
    /// Request to join a zone, carrying the zone id, two strings and the joining character's
    /// structure.
    /// </summary>
    public class MPT_UG_ZONE_JOIN_REQ
    {
        public int _zone_id;
        public string _host_account_name;
        public string _password;

        public st_pc _st_pc;

        public MPT_UG_ZONE_JOIN_REQ()
        {

        }

        /// <summary>
        /// Requires _st_pc to be set beforehand, because the constructor does not allocate it.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._zone_id);
            _om.Write(this._host_account_name);
            _om.Write(this._password);

            this._st_pc.write(_om);
        }

        public void read(NetIncomingMessage _im)
        {
            this._zone_id = _im.ReadInt32();
            this._host_account_name = _im.ReadString();
            this._password = _im.ReadString();

            // Allocates the character structure only when missing, so a reused instance's existing
            // object is filled in place.
            if (this._st_pc == null)
            {
                this._st_pc = new st_pc();
            }
            this._st_pc.read(_im);
        }
    }

    /// <summary>
    /// Reply to a join request; the team index starts at 255 until it is assigned or read.
    /// </summary>
    public class MPT_GU_ZONE_JOIN_REP
    {
        public int _failcode;
        public int _charid;
        public int _zone_id;
        public int _host_charid;
        public bool _b_battle;
        public e_zone_mode _e_zone_mode;
        public byte _max_pc_count;
        public byte _selected_team_index = 255;

        public MPT_GU_ZONE_JOIN_REP()
        {

        }

        /// <summary>
        /// The fail code is written first, followed by ids, the battle flag, the mode as a byte,
        /// and two single-byte counts.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._failcode);
            _om.Write(this._charid);
            _om.Write(this._zone_id);
            _om.Write(this._host_charid);
            _om.Write(this._b_battle);
            _om.Write((byte)this._e_zone_mode);
            _om.Write(this._max_pc_count);
            _om.Write(this._selected_team_index);

        }

        /// <summary>
        /// Reads the same eight fields in write's order; the mode byte is cast back to e_zone_mode
        /// without checks.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            this._failcode = _im.ReadInt32();
            this._charid = _im.ReadInt32();
            this._zone_id = _im.ReadInt32();
            this._host_charid = _im.ReadInt32();
            this._b_battle = _im.ReadBoolean();
            this._e_zone_mode = (e_zone_mode)_im.ReadByte();
            this._max_pc_count = _im.ReadByte();
            this._selected_team_index = _im.ReadByte();
        }

    }

    /// <summary>
    /// Read-only request carrying a character id and a one-byte ready state.
    /// </summary>
    public class MPT_UG_READY_REQ
    {
        public int _charid;
        public byte _ready_button_active;

        public MPT_UG_READY_REQ()
        {

        }
        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._ready_button_active = _im.ReadByte();
        }
    }
    /// <summary>
    /// Write-only notification with the same layout as the ready request, so it carries the same
    /// two values.
    /// </summary>
    public class MPT_GU_READY_NOTIFY
    {
        public int _charid;
        public byte _ready_button_active;

        public MPT_GU_READY_NOTIFY()
        {

        }
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._ready_button_active);
        }
    }

    /// <summary>
    /// Read-only request carrying just the zone id.
    /// </summary>
    public class MPT_UG_START_REQ
    {
        public int _zone_id;

        public MPT_UG_START_REQ()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._zone_id = _im.ReadInt32();
        }
    }

    /// <summary>
    /// Notification of two Int32 values, two single bytes, then the mode as a byte; both counts are
    /// limited to 0 through 255.
    /// </summary>
    public class MPT_GU_START_NOTIFY
    {
        public int _zone_id;
        public int _zone_code;
        public byte _index;

        public byte _total_user_count;

        public e_zone_mode _e_zone_mode;

        public MPT_GU_START_NOTIFY()
        {

        }
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._zone_id);
            _om.Write(this._zone_code);
            _om.Write(this._index);
            _om.Write(this._total_user_count);
            _om.Write((byte)this._e_zone_mode);
        }

        public void read(NetIncomingMessage _im)
        {
            this._zone_id = _im.ReadInt32();   
            this._zone_code = _im.ReadInt32();
            this._index = _im.ReadByte();
            this._total_user_count = _im.ReadByte();
            this._e_zone_mode = (e_zone_mode)_im.ReadByte();
        }
    }

    /// <summary>
    /// Read-only message of two st_vec values, position then direction; it reads into the existing
    /// fields and allocates nothing.
    /// </summary>
    public class MPT_UG_MAP_LOAD_END
    {
        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_UG_MAP_LOAD_END()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._st_pos.read(_im);
            this._st_dir.read(_im);
        }
    }

    /// <summary>
    /// Write-only notification that adds the character id in front of the position and direction
    /// from the load message.
    /// </summary>
    public class MPT_GU_MAP_LOAD_END_NOTIFY
    {
        public int _charid;

        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_GU_MAP_LOAD_END_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);

            this._st_pos.write(_om);
            this._st_dir.write(_om);
        }
    }

    /// <summary>
    /// Write-only notification carrying only the zone id.
    /// </summary>
    public class MPT_GU_ALL_CHAR_MAP_LOADED_NOTIFY
    {
        public int _zone_id;

        public MPT_GU_ALL_CHAR_MAP_LOADED_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._zone_id);
        }
    }

    /// <summary>
    /// Read-only message whose npc structure is created at construction, so read can fill it
    /// directly.
    /// </summary>
    public class MPT_UG_CREATE_NPC
    {
        public st_npc _st_npc = new st_npc();

        public MPT_UG_CREATE_NPC()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._st_npc.read(_im);
        }
    }

    /// <summary>
    /// Write-only notification: character id, manager character id, then the npc structure, which
    /// must be assigned before write because it is not created here.
    /// </summary>
    public class MPT_GU_CREATE_NPC_NOTIFY
    {
        public int _charid;

        public int _manager_charid;
        public st_npc _st_npc;

        public MPT_GU_CREATE_NPC_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._manager_charid);
            this._st_npc.write(_om);
        }
    }

    /// <summary>
    /// Read-only message carrying the exiting character's id.
    /// </summary>
    public class MPT_UG_ZONE_EXIT
    {
        public int _charid;

        public MPT_UG_ZONE_EXIT()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
        }
    }

    /// <summary>
    /// Write-only notification carrying the character id that left.
    /// </summary>
    public class MPT_GU_ZONE_EXIT_NOTIFY
    {
        public int _charid;

        public MPT_GU_ZONE_EXIT_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
        }
    }

    /// <summary>
    /// Notification describing a character: id, connect flag, character and peer structures, ready
    /// flag and a one-byte team index that starts at 255.
    /// </summary>
    public class MPT_GU_CREATE_PC_NOTIFY
    {
        public int _charid;
        public bool _b_connect;
        public st_pc _st_pc;
        public st_peer _st_peer;
        public bool _b_ready;
        public byte _team_index = 255;

        public MPT_GU_CREATE_PC_NOTIFY()
        {

        }

        /// <summary>
        /// Requires _st_pc and _st_peer to be assigned before reading, since they are filled in
        /// place and not allocated here.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._b_connect = _im.ReadBoolean();
            this._st_pc.read(_im);
            this._st_peer.read(_im);
            this._b_ready = _im.ReadBoolean();
            this._team_index = _im.ReadByte();
        }

        /// <summary>
        /// Write emits the six fields in the same order read consumes them.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._b_connect);
            this._st_pc.write(_om);
            this._st_peer.write(_om);
            _om.Write(this._b_ready);
            _om.Write(this._team_index);
        }
    }

    /// <summary>
    /// Read-only message with character id, position and direction.
    /// </summary>
    public class MPT_UG_UPDATE_POSITION
    {
        public int _charid;

        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_UG_UPDATE_POSITION()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._st_pos.read(_im);
            this._st_dir.read(_im);
        }
    }

    /// <summary>
    /// Write-only notification with the same layout as the position update message.
    /// </summary>
    public class MPT_GU_UPDATE_POSITION_NOTIFY
    {
        public int _charid;

        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_GU_UPDATE_POSITION_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);

            this._st_pos.write(_om);
            this._st_dir.write(_om);
        }
    }

    /// <summary>
    /// Read-only message with character id, skill code, position and direction, in that order.
    /// </summary>
    public class MPT_UG_SKILL_USE
    {
        public int _charid;
        public int _skillcode;
        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_UG_SKILL_USE()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();

            this._skillcode = _im.ReadInt32();

            this._st_pos.read(_im);
            this._st_dir.read(_im);
        }
    }

    /// <summary>
    /// Write-only notification with the same field order as the skill use message.
    /// </summary>
    public class MPT_GU_SKILL_USE_NOTIFY
    {
        public int _charid;
        public int _skillcode;
        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_GU_SKILL_USE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._skillcode);
            this._st_pos.write(_om);
            this._st_dir.write(_om);
        }
    }

    /// <summary>
    /// Read-only message with two Int32 values: character id, then item code.
    /// </summary>
    public class MPT_UG_ITEM_USE
    {
        public int _charid;
        public int _itemcode;

        public MPT_UG_ITEM_USE()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._itemcode = _im.ReadInt32();
        }
    }

    /// <summary>
    /// Write-only notification with the same two Int32 fields in the same order.
    /// </summary>
    public class MPT_GU_ITEM_USE_NOTIFY
    {
        public int _charid;
        public int _itemcode;

        public MPT_GU_ITEM_USE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._itemcode);
        }
    }

    /// <summary>
    /// Read-only message with character id, state code, position and direction.
    /// </summary>
    public class MPT_UG_STATE_CHANGE
    {
        public int _charid;
        public int _statecode;

        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_UG_STATE_CHANGE()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._statecode = _im.ReadInt32();
            this._st_pos.read(_im);
            this._st_dir.read(_im);
        }
    }

    /// <summary>
    /// Write-only notification mirroring the state change message's layout.
    /// </summary>
    public class MPT_GU_STATE_CHANGE_NOTIFY
    {
        public int _charid;
        public int _statecode;

        public st_vec _st_pos;
        public st_vec _st_dir;

        public MPT_GU_STATE_CHANGE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._statecode);
            this._st_pos.write(_om);
            this._st_dir.write(_om);
        }
    }

    /// <summary>
    /// Read-only message with two Int32 values, character id then damage; the damage is passed
    /// through unchanged.
    /// </summary>
    public class MPT_UG_DAMAGE_CHANGE
    {
        public int _charid;
        public int _damage;

        public MPT_UG_DAMAGE_CHANGE()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._damage = _im.ReadInt32();
        }
    }

    /// <summary>
    /// Write-only notification with the same two Int32 fields.
    /// </summary>
    public class MPT_GU_DAMAGE_CHANGE_NOTIFY
    {
        public int _charid;
        public int _damage;

        public MPT_GU_DAMAGE_CHANGE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._damage);
        }
    }

    /// <summary>
    /// Read-only message with three Int32 values: the acting character id, action code and hitter
    /// character id.
    /// </summary>
    public class MPT_UG_CHAR_ACT
    {
        public int _charid;
        public int _act_code;
        public int _hitter_charid;

        public MPT_UG_CHAR_ACT()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._act_code = _im.ReadInt32();
            this._hitter_charid = _im.ReadInt32();

        }
    }

    /// <summary>
    /// Write-only notification with the same three Int32 fields in the same order.
    /// </summary>
    public class MPT_GU_CHAR_ACT_NOTIFY
    {
        public int _charid;
        public int _act_code;
        public int _hitter_charid;

        public MPT_GU_CHAR_ACT_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._act_code);
            _om.Write(this._hitter_charid);
        }
    }

    /// <summary>
    /// Write-only notification carrying the new host's character id.
    /// </summary>
    public class MPT_GU_HOST_CHANGE_NOTIFY
    {
        public int _host_charid;

        public MPT_GU_HOST_CHANGE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._host_charid);
        }
    }

    /// <summary>
    /// Write-only notification of an npc's character id followed by its new manager's character id.
    /// </summary>
    public class MPT_GU_NPC_MANAGER_CHANGE_NOTIFY
    {
        public int _npc_charid;

        public int _manager_charid;

        public MPT_GU_NPC_MANAGER_CHANGE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._npc_charid);
            _om.Write(this._manager_charid);
        }
    }

    /// <summary>
    /// Write-only notification carrying one Boolean.
    /// </summary>
    public class MPT_GU_ZONE_ACTIVE_NOTIFY
    {
        public bool _b_active;

        public MPT_GU_ZONE_ACTIVE_NOTIFY()
        {

        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._b_active);
        }
    }

    /// <summary>
    /// Request to enter a battle, carrying a zone id and a character structure.
    /// </summary>
    public class MPT_UG_BATTLE_ENTER_REQ
    {
        public int _zone_id;

        public st_pc _st_pc;
        
        public MPT_UG_BATTLE_ENTER_REQ()
        {

        }

        public void read(NetIncomingMessage _im)
        {
            this._zone_id = _im.ReadInt32();
            // Allocates the character structure only when it is missing, like the zone join
            // request.
            if (this._st_pc == null)
            {
                this._st_pc = new st_pc();
            }
            this._st_pc.read(_im);
        }
        /// <summary>
        /// Requires _st_pc to be set, since write does not allocate it.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._zone_id);
            this._st_pc.write(_om);
        }
    }

    /// <summary>
    /// Reply to a battle entry with three Int32 ids followed by optional zone table data.
    /// </summary>
    public class MPT_GU_BATTLE_ENTER_REP
    {
        public int _charid;
        public int _zone_id;

        public int _host_charid;

        public custom_service.table_zone_info _table_zone_info;

        public MPT_GU_BATTLE_ENTER_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
            this._zone_id = _im.ReadInt32();
            this._host_charid = _im.ReadInt32();

            // The zone table data follows only when the flag is true; when it is false the field
            // keeps its previous value.
            if(_im.ReadBoolean() == true)
            {
                this._table_zone_info = new custom_service.table_zone_info();
                this._table_zone_info.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
            _om.Write(this._zone_id);
            _om.Write(this._host_charid);

            // The presence flag and the null check below test the same condition, so the flag
            // always matches what follows it.
            _om.Write(this._table_zone_info != null ? true : false);
            if(this._table_zone_info != null)
            {
                this._table_zone_info.write(_om);
            }
        }
    }
    
    /// <summary>
    /// Request to load a character; only _charid is written and read.
    /// </summary>
    public class MPT_UG_LOAD_CHAR_REQ
    {
        public int _charid;
        public bool _b_new_create;

        public MPT_UG_LOAD_CHAR_REQ ()
	    {

	    }

        public void read(NetIncomingMessage _im)
        {
            this._charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._charid);
        }

    }

    /// <summary>
    /// Reply holding optional character data behind a presence flag.
    /// </summary>
    public class MPT_GU_LOAD_CHAR_REP
    {
        public st_char_data _st_char_data;

        public MPT_GU_LOAD_CHAR_REP ()
	    {

	    }

        public void read(NetIncomingMessage _im)
        {
            var has_token_char_data = _im.ReadBoolean();
            if (has_token_char_data == true)
            {
                // An existing instance is reused and overwritten, so data read into a reused reply
                // replaces the previous contents in place.
                if (this._st_char_data == null)
                {
                    this._st_char_data = new st_char_data();
                }
                this._st_char_data.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            bool has_token_char_data = false;
            // Only null suppresses the data; there is no emptiness check here, unlike the update
            // requests.
            if (this._st_char_data == null)
            {
                _om.Write(has_token_char_data);
            }
            else
            {
                has_token_char_data = true;
                _om.Write(has_token_char_data);
                this._st_char_data.write(_om);
            }

        }
    }
        
    /// <summary>
    /// Request holding two independent optional blocks, inventory update then money update, each
    /// preceded by its own presence flag.
    /// </summary>
    public class MPT_UG_ITEM_BUY_REQ
    {
        public client.st_update_inven _st_update_inven;
        public st_update_money _st_update_money;

        public MPT_UG_ITEM_BUY_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            bool has_token = false;
            has_token = _im.ReadBoolean();
            if (has_token == true)
            {
                this._st_update_inven = new client.st_update_inven();
                this._st_update_inven.read(_im);
            }

            // The flag for the money block is read only after the inventory block has been fully
            // consumed; when both are absent the payload is just two false flags.
            has_token = false;
            has_token = _im.ReadBoolean();
            if (has_token == true)
            {
                this._st_update_money = new st_update_money();
                this._st_update_money.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {

            bool has_token = false;
            // Presence is decided by null alone, so an allocated but empty block is still written
            // in full.
            has_token = (this._st_update_inven != null) ? true : false;
            _om.Write(has_token);
            if (has_token == true)
            {
                this._st_update_inven.write(_om);
            }

            has_token = false;
            // The money block always follows the inventory flag and any inventory data, matching
            // the order read expects.
            has_token = (this._st_update_money != null) ? true : false;
            _om.Write(has_token);
            if (has_token == true)
            {
                this._st_update_money.write(_om);
            }

        }
    }
}
