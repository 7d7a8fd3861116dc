/*
 * Serializes messages that record and report sent message history entries. The record request
 * carries a target id string and a message type byte. The record reply carries at most one history
 * entry behind a presence flag, and the status reply carries a list framed by a flag and a 32-bit
 * count. The readers create new kakao_msg_send_histroy objects and fill each one with its own
 * read, in write order.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_KAKAO_MSG_SEND_HISTORY_RECORD_REQ
    {
        public string _to_kakao_id;
        public e_kakao_msg_type _e_kakao_msg_type;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_to_kakao_id);
            _om.Write((byte)_e_kakao_msg_type);
        }

        public void read(NetIncomingMessage _im)
        {
            _to_kakao_id = _im.ReadString();
            _e_kakao_msg_type = (e_kakao_msg_type)_im.ReadByte();
        }
    }

    public class MPT_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP
    {
        public kakao_msg_send_histroy _history;

        public void write(NetOutgoingMessage _om)
        {
            // When the flag is false nothing else is written, and read leaves _history unchanged.
            _om.Write(_history != null ? true : false);
            if (_history != null)
            {
                _history.write(_om);
            }
        }

        public void read(NetIncomingMessage _im)
        {
            if (_im.ReadBoolean())
            {
                _history = new kakao_msg_send_histroy();
                _history.read(_im);
            }
        }
    }

    public class MPT_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP
    {
        public List<kakao_msg_send_histroy> _kakao_msg_send_histroy_list;

        public void write(NetOutgoingMessage _om)
        {
            // The count here is a full int, so the reader must use ReadInt32, unlike the 16-bit
            // counts of the stats and game event lists.
            _om.Write( _kakao_msg_send_histroy_list != null && 0 < _kakao_msg_send_histroy_list.Count ? true : false );
            if (_kakao_msg_send_histroy_list != null && 0 < _kakao_msg_send_histroy_list.Count)
            {
                _om.Write(_kakao_msg_send_histroy_list.Count);
                foreach (var elem in _kakao_msg_send_histroy_list)
                {
                    elem.write(_om);
                }
            }
        }

        public void read(NetIncomingMessage _im)
        {
            // A false flag stands for both a null and an empty list; the field is then not
            // assigned, so a reused object keeps its earlier list.
            if (_im.ReadBoolean())
            {
                _kakao_msg_send_histroy_list = new List<kakao_msg_send_histroy>();
                int count = _im.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    kakao_msg_send_histroy history = new kakao_msg_send_histroy();
                    history.read(_im);
                    _kakao_msg_send_histroy_list.Add(history);
                }
            }
        }
        
    }
}
