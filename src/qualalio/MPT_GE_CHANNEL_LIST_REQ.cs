
/*
 * Holds just the requesting user id as a 32-bit integer, read and written symmetrically.
 */
namespace qualalio
{
    public class MPT_GE_CHANNEL_LIST_REQ
    {
        public int _userid;

        public MPT_GE_CHANNEL_LIST_REQ() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
        }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_userid);
        }
    }
}
