/*
 * Answers a zone request with the zone code and an optional table_zone_info. The code is always
 * sent as an int, followed by a presence flag and, when the table is set, the table's data. read
 * takes the fields in that same order even though it is declared before write.
 */
using Lidgren.Network;

namespace qualalio
{
    //존 정보 응답
    public class MPT_GU_ZONE_INFO_REP
    {
        //존 코드
        public int _zone_code;
        //존 정보 테이블
        public custom_service.table_zone_info _table_zone_info;

        public MPT_GU_ZONE_INFO_REP() { }

        /// <summary>
        /// The zone code is read unconditionally, even when no table follows. A false flag then
        /// leaves _table_zone_info null.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_zone_code
            _zone_code = _im.ReadInt32();

            //_table_zone_info
            if (_im.ReadBoolean())
            {
                _table_zone_info = new custom_service.table_zone_info();

                //_table_zone_info
                _table_zone_info.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            //_zone_code
            _om.Write(_zone_code);

            //_table_zone_info
            _om.Write(_table_zone_info != null ? true : false);

            //true
            if (_table_zone_info != null)
            {
                _table_zone_info.write(_om);
            }
        }
    }
}
