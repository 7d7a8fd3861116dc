/*
 * Sends a free-text message string, read back with ReadString in the same single-field layout.
 */
namespace qualalio
{	// 다른 게임서버에서 접속한 계정
    public class MPT_GU_DISCONNECT_NOTIFY
    {
        public string _msg;

        public MPT_GU_DISCONNECT_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_msg);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _msg = _im.ReadString();
        }
    }
}
