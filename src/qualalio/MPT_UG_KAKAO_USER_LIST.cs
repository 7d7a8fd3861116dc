/*
 * Serializes a list of id strings as a request and a list of kakao_user records as the reply. Both
 * use the same framing: a presence flag, then a 32-bit count, then the elements in list order.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_KAKAO_USER_LIST_REQ
    {
        public List<string> _kakao_id_list;

        public void read(NetIncomingMessage _im)
        {
            if(_im.ReadBoolean())
            {
                _kakao_id_list = new List<string>();
                int count = _im.ReadInt32();
                for (int i = 0; i < count; ++i )
                {
                    _kakao_id_list.Add( _im.ReadString() );
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            // Null and empty lists both produce one false flag, so the reader can't tell them
            // apart and leaves _kakao_id_list null on a new object.
            _om.Write( _kakao_id_list !=null && 0 < _kakao_id_list.Count ? true : false );
            if (_kakao_id_list != null && 0 < _kakao_id_list.Count)
            {
                _om.Write(_kakao_id_list.Count);
                foreach (var kakao_id in _kakao_id_list)
                {
                    _om.Write(kakao_id);
                }
            }
        }
    }
    

    public class MPT_GU_KAKAO_USER_LIST_REP
    {
        public List<kakao_user> _kakao_user_list;

        public void read(NetIncomingMessage _im)
        {
            if (_im.ReadBoolean())
            {
                _kakao_user_list = new List<kakao_user>();
                // Each element gets a new kakao_user filled by its own read, so the element layout
                // is whatever kakao_user.write sends.
                int count = _im.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    kakao_user kakao_user_info = new kakao_user();
                    kakao_user_info.read(_im);
                    _kakao_user_list.Add(kakao_user_info);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            // Example: three users go out as true, then 3 as an int, then the three records in
            // order.
            _om.Write( _kakao_user_list != null && 0 < _kakao_user_list.Count ? true : false );
            if (_kakao_user_list != null && 0 < _kakao_user_list.Count)
            {
                _om.Write(_kakao_user_list.Count);
                foreach (var kakao_user in _kakao_user_list)
                {
                    kakao_user.write(_om);
                }
            }
        }
    }
}
