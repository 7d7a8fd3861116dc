/*
 * Adds a list of table_zone_info rows to the zone-info control request. The base part is the
 * control byte, the zone-code int, four floats and the roulette-count int, 25 bytes in all. It is
 * followed by a presence flag, a one-byte count and each row in order.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //존 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_ZONE_INFO_CONTROL_REQ 와 동일)
    public class MPT_EU_ZONE_INFO_CONTROL_REP : MPT_UE_ZONE_INFO_CONTROL_REQ
    {
        //존 정보 리스트
        public List<custom_service.table_zone_info> _table_zone_info_list;

        /// <summary>
        /// Calling base() keeps the base defaults of 1.0 for each multiplier and 8 for the roulette
        /// count until read or the caller replaces them.
        /// </summary>
        public MPT_EU_ZONE_INFO_CONTROL_REP() : base() { }

        /// <summary>
        /// This hides rather than overrides the base write, so the list is sent only through a
        /// reference of this reply type. Three rows follow the 25 base bytes as flag 1, count 3,
        /// then the rows.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_zone_info_list
            _om.Write(_table_zone_info_list != null && 0 < _table_zone_info_list.Count ? true : false);

            //true
            if (_table_zone_info_list != null && 0 < _table_zone_info_list.Count)
            {
                //_table_zone_info_list.Count
                _om.Write((byte)_table_zone_info_list.Count);

                //_table_zone_info_list
                foreach (var table_zone_info in _table_zone_info_list)
                {
                    //table_zone_info
                    table_zone_info.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag leaves the list null instead of creating an empty list.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_zone_info_list
            if (_im.ReadBoolean())
            {
                //_table_zone_info_list
                _table_zone_info_list = new List<custom_service.table_zone_info>();

                //table_zone_info 수
                var shop_price_count = _im.ReadByte();

                // Rebuilds as many rows as the one-byte count states, up to 255.
                for (byte shop_price_index = 0; shop_price_index < shop_price_count; ++shop_price_index)
                {
                    var table_table_shop_price = new custom_service.table_zone_info();

                    //table_table_shop_price
                    table_table_shop_price.read(_im);

                    //_table_zone_info_list
                    _table_zone_info_list.Add(table_table_shop_price);
                }
            }
        }
    }
}
