/*
 * Writes the user id and then the character id, both 32-bit; swapping the order on either side
 * would mix the two ids.
 */
namespace qualalio
{	// 캐릭터 삭제시 길드 정보의 삭제
    public class MPT_GM_DELETE_CHAR_NOTIFY
    {
        public int _userid;
        public int _charid;

        public MPT_GM_DELETE_CHAR_NOTIFY() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();

            _charid = _im.ReadInt32();
        }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            _om.Write(_charid);
        }
    }
}
