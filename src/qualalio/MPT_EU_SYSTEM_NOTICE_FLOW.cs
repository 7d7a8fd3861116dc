/*
 * Three message types share one layout, an int user id followed by a string, and each read takes
 * the fields in the order its write sent them. They differ only in type and in the user id
 * default: 0 for the request and reply, -1 for the notify.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UE_SYSTEM_NOTICE_REQ
    {
        public int _userid = 0;
        public string _msg;

        public void write( NetOutgoingMessage _om )
        {
            _om.Write( _userid );
            _om.Write( _msg );
        }

        public void read( NetIncomingMessage _im )
        {
            _userid = _im.ReadInt32();
            _msg = _im.ReadString();
        }
    }

    public class MPT_EU_SYSTEM_NOTICE_REP
    {
        public int _userid = 0;
        public string _msg;

        public void write( NetOutgoingMessage _om )
        {
            _om.Write( _userid );
            _om.Write( _msg );
        }

        public void read( NetIncomingMessage _im )
        {
            _userid = _im.ReadInt32();
            _msg = _im.ReadString();
        }
    }


    public class MPT_EG_SYSTEM_NOTICE_NOTIFY
    {
        /// <summary>
        /// -1 is the value sent if no user id is set before writing.
        /// </summary>
        public int _userid = -1;
        public string _msg;

        public void write( NetOutgoingMessage _om )
        {
            _om.Write( _userid );
            _om.Write( _msg );
        }

        public void read( NetIncomingMessage _im )
        {
            _userid = _im.ReadInt32();
            _msg = _im.ReadString();
        }
    }
}
