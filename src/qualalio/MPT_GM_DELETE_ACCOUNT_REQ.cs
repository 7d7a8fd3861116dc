/*
 * Carries one int user id, written and read as a single 32-bit value with nothing else in the
 * message.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_GM_DELETE_ACCOUNT_REQ
    {
        public int _userid;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
        }
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
        }
    }
}
