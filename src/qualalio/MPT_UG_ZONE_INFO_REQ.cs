/*
 * Asks for one zone's information by sending only its zone code as a 32-bit int.
 */
using Lidgren.Network;

namespace qualalio
{
    //존 정보 요청
    public class MPT_UG_ZONE_INFO_REQ
    {
        //존 코드
        public int _zone_code;

        public MPT_UG_ZONE_INFO_REQ() { }

        public void read(NetIncomingMessage _im)
        {
            //_zone_code
            _zone_code = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            //_zone_code
            _om.Write(_zone_code);
        }
    }
}
