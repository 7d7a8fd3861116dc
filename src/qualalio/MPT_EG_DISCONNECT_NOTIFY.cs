/*
 * Sends or receives only a 32-bit user id; write and read must stay symmetric for the message to
 * decode.
 */
namespace qualalio
{	// 다른 게임서버에서 접속한 계정
    public class MPT_EG_DISCONNECT_NOTIFY
    {
        public int _userid;

        public MPT_EG_DISCONNECT_NOTIFY() { }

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
