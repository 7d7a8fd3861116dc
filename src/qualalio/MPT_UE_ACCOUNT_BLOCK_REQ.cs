/*
 * Sends two strings, command then id, each length-prefixed by Lidgren; MPT_EU_ACCOUNT_BLOCK_REP
 * reuses this write and read as the first part of its own layout.
 */
using custom_service;


namespace qualalio
{
    public class MPT_UE_ACCOUNT_BLOCK_REQ
    {
        public string _command;//on, off, list

        public string _id;

        public MPT_UE_ACCOUNT_BLOCK_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_command);

            _om.Write(_id);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _command = _im.ReadString();

            _id = _im.ReadString();
        }
    }
}
