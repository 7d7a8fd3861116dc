/*
 * Carries one 32-bit user id, written and read in a single symmetric step.
 */
using UnityEngine;

namespace qualalio
{
    public class MPT_MG_DELETE_ACCOUNT_REP
    {
        public int _userid;

        public MPT_MG_DELETE_ACCOUNT_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_userid);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
        }
    }
}
